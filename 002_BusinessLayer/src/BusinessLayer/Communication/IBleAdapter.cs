/*
 * Wraps the phone's Bluetooth LE adapter in calls on Plugin.BLE devices, services and
 * characteristics. A caller connects a device, looks up a service by its UUID string, then a
 * characteristic inside that service, and then reads it, writes it or subscribes to it. Connection
 * changes arrive as EnumBleConnectionState values through a registered callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Access to the phone's Bluetooth LE adapter: connecting, GATT services and characteristics, notifications.
    /// </summary>
    public interface IBleAdapter
    {
        Task<bool> ConnectWithTimeout(IDevice device, int timeOut, bool isAutoConnectable = false);

        Task<bool> Connect(IDevice device, bool isAutoConnect = false);

        Task Disconnect(IDevice device);

        bool GetBleState();

        bool IsDeviceConnected(IDevice device);

        Task<IList<IDevice>> GetDevices(Guid[] guids = null);

        List<IDevice> GetPairedDevicesAndroid();

        IList<IDevice> GetConnectedDevices();

        Task<IService> GetService(IDevice connectedDevice, string serviceUuid);

        Task<ICharacteristic> GetCharacteristic(IService service, string characteristicUuid);

        Task<byte[]> Read(ICharacteristic characteristic);

        Task<bool> Write(ICharacteristic characteristic, byte[] dataBytes);

        /// <summary>
        /// Subscribes to the characteristic with the given callback; StopNotify with the same
        /// characteristic ends the subscription.
        /// </summary>
        Task<bool> StartNotify(ICharacteristic characteristic, Action<string, string, byte[]> callback);

        void StopNotify(ICharacteristic characteristic);

        void RegisterConnectionState(Action<IDevice, EnumBleConnectionState> callback);

        void UnRegisterConnectionState();
    }
}
