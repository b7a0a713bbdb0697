/*
 * Exposes the operation-time section as a single 24-wide integer starting at offset 0; the
 * container gives this section length 3.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class OperationTimeBlock : BaseBlock
    {
        public OperationTimeBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.OperationTime = new BlockInt(0, 24);
        }

        public virtual BlockInt OperationTime { get; set; }
    }
}
