/*
 * Holds gain and sound balance integers; DeepCopy gives ActiveProgramInfo a new instance carrying
 * both values.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class FineTuning
    {
        public virtual int Gain { get; set; }
        public virtual int SoundBalance { get; set; }

        internal FineTuning DeepCopy()
        {
            return new FineTuning()
            {
                Gain = Gain,
                SoundBalance = SoundBalance
            };
        }
    }
}
