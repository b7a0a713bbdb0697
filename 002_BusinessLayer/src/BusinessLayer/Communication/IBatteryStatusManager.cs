using System.Collections.Generic;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Configuration;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Reads and follows the battery level of the paired hearing instruments.
    /// </summary>
    public interface IBatteryStatusManager
    {
        Task<Dictionary<EnumEarSide, int>> ReadBatteryStatus();

        Dictionary<EnumEarSide, int> GetLatestBatteryStatus();

        Task<bool> RegisterBatteryStatus(IDevice hi);

        Task UnRegisterBatteryStatus(IDevice hi);
    }
}
