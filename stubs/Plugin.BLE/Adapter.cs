// Stand-in for Plugin.BLE's platform Adapter. No hearing aid is in range of the stand-in radio: a scan finds
// no device, the phone knows no paired device, and only a device that is already connected (the project's own
// device mock) can be "connected" to.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE
{
    internal class Adapter : IAdapter
    {
        private readonly List<IDevice> _connectedDevices = new List<IDevice>();

        public int ScanTimeout { get; set; } = 10000;

        public IList<IDevice> ConnectedDevices
        {
            get { return _connectedDevices; }
        }

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public event EventHandler<DeviceEventArgs> DeviceConnected;
        public event EventHandler<DeviceEventArgs> DeviceDisconnected;
        public event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
        public event EventHandler ScanTimeoutElapsed;

        public Task StartScanningForDevicesAsync()
        {
            // Nothing answers the scan; the scan ends at once.
            ScanTimeoutElapsed?.Invoke(this, System.EventArgs.Empty);
            return Task.CompletedTask;
        }

        public Task StopScanningForDevicesAsync()
        {
            return Task.CompletedTask;
        }

        public Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default(ConnectParameters),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }
            if (device.State == DeviceState.Connected)
            {
                return Task.CompletedTask;
            }
            throw new DeviceConnectionException(device.Id, device.Name, "The device is not in range.");
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            if (device != null && _connectedDevices.Remove(device))
            {
                DeviceDisconnected?.Invoke(this, new DeviceEventArgs { Device = device });
            }
            return Task.CompletedTask;
        }

        public List<IDevice> GetSystemConnectedOrPairedDevices(Guid[] services = null)
        {
            return new List<IDevice>();
        }
    }
}
