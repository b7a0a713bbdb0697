// Stand-in for Plugin.BLE's IAdapter: scanning, connecting and the connection events of the radio.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IAdapter
    {
        int ScanTimeout { get; set; }

        IList<IDevice> ConnectedDevices { get; }

        event EventHandler<DeviceEventArgs> DeviceDiscovered;
        event EventHandler<DeviceEventArgs> DeviceConnected;
        event EventHandler<DeviceEventArgs> DeviceDisconnected;
        event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
        event EventHandler ScanTimeoutElapsed;

        /// <summary>
        /// Unlike the library's method, which takes optional service UUIDs, a device filter and a
        /// cancellation token, this stub's takes no arguments.
        /// </summary>
        Task StartScanningForDevicesAsync();

        Task StopScanningForDevicesAsync();

        Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default(ConnectParameters),
            CancellationToken cancellationToken = default(CancellationToken));

        Task DisconnectDeviceAsync(IDevice device);

        List<IDevice> GetSystemConnectedOrPairedDevices(Guid[] services = null);
    }
}
