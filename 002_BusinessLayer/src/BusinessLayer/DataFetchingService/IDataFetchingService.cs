using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.DataStructures;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.DataFetchingService
{
    /// <summary>
    /// Reads the files the hearing instrument sends in frames: the configuration file and the Fb4H data.
    /// </summary>
    public interface IDataFetchingService
    {
        Task<ConfigFile> ReadConfigFile(IDevice hiDevice);

        Task<List<Fb4HPackage>> ReadFb4HData(IDevice hiDevice);

        Task<bool> RegisterFb4HNotification(IDevice hiDevice);

        Task UnregisterFb4HNotification(IDevice hiDevice);
    }
}
