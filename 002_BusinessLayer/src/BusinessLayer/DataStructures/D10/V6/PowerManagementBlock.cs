/*
 * Lays out the three V6 power fields and replaces the V5 assignments after the base constructor
 * has run.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class PowerManagementBlock : V5.PowerManagementBlock
    {
        public PowerManagementBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Taken as start and width, BatteryStatus is 5..7, LowBatteryInterval 3..4 and
            // PowerOnDelay 0..2, together filling positions 0 to 7.
            BatteryStatus = new BlockInt(5, 3);
            LowBatteryInterval = new BlockInt(3, 2);
            PowerOnDelay = new BlockInt(0, 3);
        }

        public override BlockInt BatteryStatus { get; set; }
        public override BlockInt LowBatteryInterval { get; set; }
        public virtual BlockInt PowerOnDelay { get; set; }
    }
}
