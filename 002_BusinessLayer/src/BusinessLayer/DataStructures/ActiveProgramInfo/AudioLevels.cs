/*
 * Holds two integer audio levels and gives ActiveProgramInfo.DeepCopy a fresh instance carrying
 * the same values, so the copy shares nothing with the source.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class AudioLevels
    {
        public virtual int CrossLevel { get; set; }
        public virtual int MicrophoneAttenuation { get; set; }

        internal AudioLevels DeepCopy()
        {
            return new AudioLevels()
            {
                CrossLevel = CrossLevel,
                MicrophoneAttenuation = MicrophoneAttenuation
            };
        }
    }
}
