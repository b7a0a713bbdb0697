// Stand-in for Plugin.BLE's IDevice: a Bluetooth LE peripheral.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.BLE.Abstractions.Contracts
{
    /// <summary>
    /// Narrower than the library's IDevice, which also has Rssi and NativeDevice.
    /// </summary>
    public interface IDevice
    {
        Guid Id { get; }

        string Name { get; }

        DeviceState State { get; }

        IList<AdvertisementRecord> AdvertisementRecords { get; }

        Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default(CancellationToken));
    }
}
