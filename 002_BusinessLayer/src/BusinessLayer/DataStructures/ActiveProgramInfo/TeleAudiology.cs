/*
 * Holds four integer gain bands and gives ActiveProgramInfo.DeepCopy a new instance with the same
 * band values.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class TeleAudiology
    {
        public virtual int GainBand1 { get; set; }
        public virtual int GainBand2 { get; set; }
        public virtual int GainBand3 { get; set; }
        public virtual int GainBand4 { get; set; }

        internal TeleAudiology DeepCopy()
        {
            // The comma after GainBand4 is allowed in C# object initializers and has no effect.
            return new TeleAudiology()
            {
                GainBand1 = GainBand1,
                GainBand2 = GainBand2,
                GainBand3 = GainBand3,
                GainBand4 = GainBand4,
            };
        }
    }
}
