/*
 * Splits the classifier section into a three-wide Classifier integer at offset 5 (offsets 5 to 7)
 * and a one-wide Fb4HData flag at offset 4; offsets 0 to 3 hold no field.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class ClassifierBlock : BaseBlock
    {
        public ClassifierBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.Classifier = new BlockInt(5, 3);
            this.Fb4HData = new BlockBool(4, 1);
        }

        public virtual BlockBool Fb4HData { get; set; }

        public virtual BlockInt Classifier { get; set; }
    }
}
