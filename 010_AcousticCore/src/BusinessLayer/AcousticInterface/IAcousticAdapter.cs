using Foundation.Core.BusinessLayer.CommandProcessor;

namespace Acoustic.Core.BusinessLayer.AcousticInterface
{
    /// <summary>
    /// The platform's loudspeaker: plays the command tones the hearing aid listens to.
    /// </summary>
    public interface IAcousticAdapter
    {
        /// <summary>
        /// Plays a tone sequence, 16-bit mono PCM at 44.1 kHz.
        /// </summary>
        void PlayTone(byte[] tone);

        /// <summary>
        /// Tells whether the device volume lets a command be heard.
        /// </summary>
        CommandProcessingStatus GetPlayStatus();
    }
}
