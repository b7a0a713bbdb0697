/*
 * Splits the power-management section into a six-wide BatteryStatus integer at offset 2 (offsets 2
 * to 7) and a two-wide LowBatteryInterval at offset 0 (offsets 0 to 1), together filling offsets 0
 * to 7.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class PowerManagementBlock : BaseBlock
    {
        public PowerManagementBlock(int startIndex, int length) : base(startIndex, length) 
        {
            this.BatteryStatus = new BlockInt(2, 6);
            this.LowBatteryInterval = new BlockInt(0, 2);
        }

        public virtual BlockInt BatteryStatus { get; set; }
    
        public virtual BlockInt LowBatteryInterval { get; set; }
    }
}
