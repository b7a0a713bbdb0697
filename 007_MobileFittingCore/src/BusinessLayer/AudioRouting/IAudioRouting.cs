/*
 * Contract for a platform hook that sends audio playback to the speaker.
 */
namespace MobileFitting.Core.BusinessLayer.AudioRouting
{
    public interface IAudioRouting
    {
        void ForceAudioToSpeaker();
    }
}
