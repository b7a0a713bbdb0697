/*
 * Splits the audio-levels section into two four-wide integer fields, CrossLevel at offset 4 and
 * MicrophoneAttenuation at offset 0, which together cover offsets 0 to 7 without overlap.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class AudioLevelsBlock : BaseBlock
    {
        public AudioLevelsBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.CrossLevel = new BlockInt(4, 4);
            this.MicrophoneAttenuation = new BlockInt(0, 4);
        }

        public virtual BlockInt CrossLevel { get; set; }
     
        public virtual BlockInt MicrophoneAttenuation { get; set; }
    }
}
