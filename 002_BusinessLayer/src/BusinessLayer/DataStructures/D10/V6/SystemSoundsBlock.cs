/*
 * Moves all seven V5 flags to new positions and adds Loudness, overwriting the V5 assignments
 * after the base constructor has run.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class SystemSoundsBlock : V5.SystemSoundsBlock
    {
        public SystemSoundsBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Taken as start and width, the flags sit at 9..15 and Loudness at 5..7, so positions
            // 0..4 and 8 of the two-length block are unused.
            HpChange = new BlockBool(15, 1);
            PowerOnOff = new BlockBool(14, 1);
            IZoomUpDownLimit = new BlockBool(13, 1);
            VcScChange = new BlockBool(12, 1);
            VcScUpDownLimit = new BlockBool(11, 1);
            VcScDefault = new BlockBool(10, 1);
            LowBattery = new BlockBool(9, 1);
            Loudness = new BlockInt(5, 3);
        }

        public virtual BlockInt Loudness { get; set; }
    }
}
