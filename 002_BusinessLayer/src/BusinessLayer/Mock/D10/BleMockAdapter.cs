/*
 * Imitates a Bluetooth LE adapter for the mock D10 device by serving reads, writes and
 * notifications from a ZenonMockData instance. GetService and GetCharacteristic remember the
 * requested UUIDs and return null. Every later Read, Write, StartNotify and StopNotify uses that
 * remembered pair instead of its characteristic argument, so a caller must select the service and
 * characteristic before each access. StartNotify hooks CharacValueUpdated to the mock data's event
 * and keeps the caller's callback per characteristic. When the mock data reports a change, the
 * callback stored under that UUID receives the bytes. The adapter state and device connection
 * checks report true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.Communication;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Mock.D10
{
    public class BleMockAdapter : IBleAdapter
    {
        private const string LogTag = "BleMockAdapter";

        private readonly ILogger _logger;

        private readonly ZenonMockData _mockData;

        /// <summary>
        /// Holds one callback per characteristic Guid. StartNotify keeps the first callback
        /// registered for a key and ignores later ones until StopNotify removes it.
        /// </summary>
        private readonly Dictionary<Guid, Action<string, string, byte[]>> _notificationDictionary;

        /// <summary>
        /// Last UUIDs passed to GetCharacteristic and GetService; every following call uses them
        /// until the next selection.
        /// </summary>
        private string _characteristicId;
        private string _serviceId;

        public BleMockAdapter(ZenonMockData data, ILogger logger)
        {
            _mockData = data;
            _logger = logger;
            _notificationDictionary = new Dictionary<Guid, Action<string, string, byte[]>>();
        }

        public bool GetBleState()
        {
            return true;
        }

        public bool IsDeviceConnected(IDevice device)
        {
            return true;
        }

        public Task<IList<IDevice>> GetDevices(Guid[] guids)
        {
            return null;
        }

        public Task<bool> Connect(IDevice device, bool isAutoConnect = false)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ConnectWithTimeout(IDevice device, int timeOut, bool isAutoConnectable)
        {
            throw new NotImplementedException();
        }

        public Task Disconnect(IDevice device)
        {
            return Task.FromResult(0);
        }

        public Task<IService> GetService(IDevice connectedDevice, string serviceUuid)
        {
            // The returned service is null; the call matters only for its side effect of selecting
            // serviceUuid.
            _serviceId = serviceUuid;
            return Task.FromResult<IService>(null);
        }

        public Task<ICharacteristic> GetCharacteristic(IService service, string characteristicUuid)
        {
            _characteristicId = characteristicUuid;
            return Task.FromResult<ICharacteristic>(null);
        }

        /// <summary>
        /// The characteristic argument is not used; the bytes come from the mock data for the last
        /// selected service and characteristic.
        /// </summary>
        public async Task<byte[]> Read(ICharacteristic characteristic)
        {
            return await _mockData.Read(_serviceId, _characteristicId);
        }

        public async Task<bool> Write(ICharacteristic characteristic, byte[] dataBytes)
        {
            return await _mockData.Write(_serviceId, _characteristicId, dataBytes);
        }

        public async Task<bool> StartNotify(ICharacteristic characteristic, Action<string, string, byte[]> callback)
        {
            _mockData.ActiveProgramInfoNotifies += CharacValueUpdated;
            // new Guid throws if no characteristic has been selected yet or the stored UUID is not
            // in a Guid format.
            Guid key = new Guid(_characteristicId);
            if (!_notificationDictionary.ContainsKey(key))
            {
                _notificationDictionary.Add(new Guid(_characteristicId), callback);
            }
            return true;
        }

        public void StopNotify(ICharacteristic characteristic)
        {
            // Dictionary.Remove on a key with no callback returns false without throwing, so
            // stopping twice does no harm.
            _notificationDictionary.Remove(new Guid(_characteristicId));
        }

        public void RegisterConnectionState(Action<IDevice, EnumBleConnectionState> callback)
        {
            return;
        }

        public void UnRegisterConnectionState()
        {
            return;
        }

        public List<IDevice> GetPairedDevicesAndroid()
        {
            return null;
        }

        public IList<IDevice> GetConnectedDevices()
        {
            return null;
        }

        /// <summary>
        /// The UUID arrives as a string and is parsed to a Guid, so differences in letter case from
        /// the stored key do not matter. An update for a characteristic with no callback is
        /// dropped, and the second callback argument is always an empty string.
        /// </summary>
        private void CharacValueUpdated(string uuid, byte[] answerData)
        {
            _logger.Log(LogTag, "Characteristic Value updated");
            Action<string, string, byte[]> notifyDataArrivedAction;
            _notificationDictionary.TryGetValue(new Guid(uuid), out notifyDataArrivedAction);
            if (notifyDataArrivedAction != null)
            {
                notifyDataArrivedAction(uuid, string.Empty, answerData);
            }
        }
    }
}
