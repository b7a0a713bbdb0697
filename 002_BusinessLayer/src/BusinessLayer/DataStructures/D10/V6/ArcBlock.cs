/*
 * Declares the Arc section's block, which ActiveProgramInfoBlock creates with start 3 and length
 * 1; its only field is a BlockInt built from 4 and 4.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class ArcBlock : BaseBlock
    {
        public ArcBlock(int startIndex, int length) : base(startIndex, length)
        {
            ArcAddress = new BlockInt(4, 4);
        }

        public virtual BlockInt ArcAddress { get; set; }
    }
}
