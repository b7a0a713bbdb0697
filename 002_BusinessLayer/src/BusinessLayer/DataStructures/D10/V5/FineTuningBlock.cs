/*
 * Splits the fine-tuning section into two four-wide integers, Gain at offset 4 and SoundBalance at
 * offset 0, with the same split as the audio-levels section.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class FineTuningBlock : BaseBlock
    {
        public FineTuningBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.Gain = new BlockInt(4, 4);
            this.SoundBalance = new BlockInt(0, 4);
        }

        public virtual BlockInt Gain { get; set; }
     
        public virtual BlockInt SoundBalance { get; set; }
    }
}
