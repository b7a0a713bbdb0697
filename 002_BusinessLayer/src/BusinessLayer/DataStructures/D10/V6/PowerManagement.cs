/*
 * Extends the V5 power settings with PowerOnDelay; the two overrides are plain auto-properties, so
 * their values behave as in V5.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class PowerManagement : V5.PowerManagement
    {
        public override int BatteryStatus { get; set; }
        public override int LowBatteryInterval { get; set; }
        public virtual int PowerOnDelay { get; set; }
    }
}
