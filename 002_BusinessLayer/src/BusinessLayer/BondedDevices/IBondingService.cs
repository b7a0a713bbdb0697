using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.BondedDevices
{
    /// <summary>
    /// Finds and clears the devices (TV box, phone clip ...) bonded to the hearing instruments.
    /// </summary>
    public interface IBondingService
    {
        void StartBondedDeviceDiscovery();

        IList<BondedDevice> GetAllBondedDevices();

        Task<bool> RegisterBondedDeviceInfo(IDevice hi);

        Task UnregisterBondedDeviceInfo(IDevice hi);
    }
}
