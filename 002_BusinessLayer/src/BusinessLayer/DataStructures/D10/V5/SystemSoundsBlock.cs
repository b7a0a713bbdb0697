/*
 * Maps the seven system-sound flags onto a block that BaseBlock places by startIndex and length.
 * The constructor gives each flag a BlockBool whose first argument runs from 7 down to 1 and whose
 * second is always 1. V6 subclasses this block and replaces each of these flags with its own
 * values.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class SystemSoundsBlock : BaseBlock
    {
        public SystemSoundsBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Taken as start and width, the seven flags occupy positions 1 to 7, one each, and
            // position 0 is left unused.
            HpChange = new BlockBool(7, 1);
            PowerOnOff = new BlockBool(6, 1);
            IZoomUpDownLimit = new BlockBool(5, 1);
            VcScChange = new BlockBool(4, 1);
            VcScUpDownLimit = new BlockBool(3, 1);
            VcScDefault = new BlockBool(2, 1);
            LowBattery = new BlockBool(1, 1);
        }

        public virtual BlockBool HpChange { get; set; }
        public virtual BlockBool VcScUpDownLimit { get; set; }
        public virtual BlockBool VcScChange { get; set; }
        public virtual BlockBool VcScDefault { get; set; }
        public virtual BlockBool IZoomUpDownLimit { get; set; }
        public virtual BlockBool PowerOnOff { get; set; }
        public virtual BlockBool LowBattery { get; set; }
    }
}
