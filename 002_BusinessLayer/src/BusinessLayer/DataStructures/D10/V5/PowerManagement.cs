/*
 * Holds battery status and low-battery interval; V6 overrides both and adds PowerOnDelay.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class PowerManagement
    {
        public virtual int BatteryStatus { get; set; }
        public virtual int LowBatteryInterval { get; set; }
    }
}
