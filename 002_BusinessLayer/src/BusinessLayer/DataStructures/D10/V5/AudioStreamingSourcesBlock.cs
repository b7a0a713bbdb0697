/*
 * Maps the streaming-source section to one five-wide integer field starting at offset 3, so it
 * spans offsets 3 to 7 and offsets 0 to 2 hold no field here.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class AudioStreamingSourcesBlock : BaseBlock
    {
        public AudioStreamingSourcesBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.AudioStreamingSource = new BlockInt(3, 5);
        }

        public virtual BlockInt AudioStreamingSource { get; set; }
    }
}
