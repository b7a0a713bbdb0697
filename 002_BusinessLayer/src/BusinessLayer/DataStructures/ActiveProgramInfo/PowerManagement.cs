/*
 * Holds three integer power settings and copies all three into a new instance for
 * ActiveProgramInfo.DeepCopy.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class PowerManagement
    {
        public virtual int BatteryStatus { get; set; }
        public virtual int LowBatteryInterval { get; set; }
        /// <summary>
        /// Unlike the two properties above, this one is not virtual, so a subclass cannot override
        /// it.
        /// </summary>
        public int PowerOnDelay { get; set; }

        internal PowerManagement DeepCopy()
        {
            return new PowerManagement()
            {
                BatteryStatus = BatteryStatus,
                LowBatteryInterval = LowBatteryInterval,
                PowerOnDelay = PowerOnDelay
            };
        }
    }

    
}
