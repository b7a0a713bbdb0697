/*
 * Plain holder for the integer gain and sound balance values.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class FineTuning
    {
        public virtual int Gain { get; set; }
        public virtual int SoundBalance { get; set; }
    }
}
