/*
 * Keeps the V5 classifier block and, once the base constructor has run, sets the overridden
 * Fb4HData to a BlockBool built from 7 and 1.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class ClassifierBlock : V5.ClassifierBlock
    {
        public ClassifierBlock(int startIndex, int length) : base(startIndex, length)
        {
            Fb4HData = new BlockBool(7, 1);
        }

        public override BlockBool Fb4HData { get; set; }
    }
}
