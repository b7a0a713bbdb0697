/*
 * Finds BLE devices, connects to them with retries, resolves services and characteristics from
 * UUID strings, reads and writes characteristic values, and passes notifications and connection
 * events to caller callbacks. On Android, discovery scans for a fixed time and keeps only devices
 * whose advertisements carry both the expected manufacturer prefix and the expected 128-bit UUID
 * list. On iOS it asks the system for connected or paired devices offering two service UUIDs. The
 * adapter and Bluetooth handles are static, so all instances share them, while each instance keeps
 * its own notification callbacks per characteristic Id and one connection-state callback. Callers
 * go GetService, then GetCharacteristic, then Read or Write; a missing link gives null, an empty
 * array or false rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Exceptions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Class is an implementation of IBleAdapter interface
    /// Holds the logic to interact with bluetooth adapter to control bluetooth low energy communication
    /// </summary>
    public class BleAdapter : IBleAdapter
    {
        /// <summary>
        /// Scan timeout in milliseconds for the Android discovery scan; after it the adapter raises
        /// ScanTimeoutElapsed, which GetDevicesAndroid uses to stop scanning.
        /// </summary>
        private const int HiScanDuration = 5000;
        private const int DelayToConnect = 500;
        private const string LogTag = "BleAdapter";
        /// <summary>
        /// Four hex digits that FilterTaltalinHi parses two at a time into the bytes that must open
        /// a manufacturer-specific advertisement record.
        /// </summary>
        private const string TaltalinCompanyIdentifier = "0295";

        /// <summary>
        /// The instance starts with no notification callbacks; the BLE adapter itself comes from
        /// the shared static fields, not from the constructor.
        /// </summary>
        public BleAdapter(ILogger logger)
        {
            _logger = logger;
            _notificationDictionary = new Dictionary<Guid, Action<string, string, byte[]>>();
        }

        /// <summary>
        /// Makes up to six connection attempts, each with a new CancellationTokenSource that
        /// cancels timeOut milliseconds after it is created. An attempt that returns without
        /// throwing but leaves the device not Connected is logged and retried. Exceptions on
        /// attempts one to five are swallowed, and the exception on the sixth is rethrown. After
        /// six failures that did not throw, it returns false. With timeOut 3000, a device that
        /// never answers gets six windows of 3000 ms each.
        /// </summary>
        public async Task<bool> ConnectWithTimeout(IDevice device, int timeOut, bool isAutoConnectable = false)
        {
            int maxConnectionTry = 6;
            int connectionTry = 0;
            _logger.File(LogTag, "*--Connection try started with the device--" + device.Name + "--device id : " + device.Id + "--*");

            do
            {
                try
                {
                    using (var reconnectCancelToken = new System.Threading.CancellationTokenSource(timeOut))
                    {
                        // The attempt counter is incremented inside this log message, so removing
                        // or moving the message would stop the loop from advancing.
                        _logger.File(LogTag, "*--Connection try count--" + ++connectionTry + "-- started--*");
                        await _adapter.ConnectToDeviceAsync(device, new ConnectParameters(isAutoConnectable, false), reconnectCancelToken.Token);
                    }

                    // A completed ConnectToDeviceAsync call is not taken as success; only the
                    // device state reported afterwards decides.
                    if (DeviceState.Connected == device.State)
                    {
                        _logger.File(LogTag, "*--Connection is successful at attempt number : " + connectionTry + "--device name :" + device.Name + "--device id : " + device.Id + "--*");
                        return true;
                    }

                    _logger.File(LogTag, "*--Connection try count--" + connectionTry + "--failed--*");
                }
                catch (Exception)
                {
                    // connectionTry was already incremented before the failing call, so the sixth
                    // attempt's exception ends the loop here by rethrowing instead of reaching the
                    // while test.
                    if (connectionTry >= maxConnectionTry)
                    {
                        _logger.File(LogTag, "*--Connection is unsuccessful with the device : " + device.Name + "--device id : " + device.Id + "--after 6 attempts --*");
                        throw;
                    }

                    _logger.File(LogTag, "*--Connection try count--" + connectionTry + "--failed--*");
                }
            } while (connectionTry < maxConnectionTry);

            _logger.File(LogTag, "*--Connection is unsuccessful with the device : " + device.Name + "--device id : " + device.Id + "--after 6 attempts --*");
            return false;
        }

        /// <summary>
        /// True only for BluetoothState.On; Off, unknown, unavailable and transitional states all
        /// give false.
        /// </summary>
        public bool GetBleState()
        {
            bool isBleOn = true;
            
            BluetoothState bluetoothState = _bluetoothLe.State;

            if (BluetoothState.On != bluetoothState)
            {
                isBleOn = false;
            }
            
            return isBleOn;
        }

        public bool IsDeviceConnected(IDevice device)
        {
            return DeviceState.Connected == device.State;
        }

        /// <summary>
        /// Dispatches on AppData.ApplicationPlatform; on any platform other than Android or iOS it
        /// returns the empty list created here.
        /// </summary>
        public async Task<IList<IDevice>> GetDevices(System.Guid[] guids = null)
        {
            IList<IDevice> devices = new List<IDevice>();
            if (AppData.ApplicationPlatform == EnumPlatform.android)
            {
                //If Android
                devices = await GetDevicesAndroid(guids);
            }
            else if (EnumPlatform.ios == AppData.ApplicationPlatform)
            {
                //If ios
                devices = await GetDevicesIos(guids);
            }

            return devices;
        }

        /// <summary>
        /// Returns the adapter's connected or paired devices without the service filter that
        /// GetDevicesIos passes.
        /// </summary>
        public List<IDevice> GetPairedDevicesAndroid()
        {
            return  _adapter.GetSystemConnectedOrPairedDevices();
        }

        /// <summary>
        /// Makes a single attempt with no timeout of its own, unlike ConnectWithTimeout. A library
        /// DeviceConnectionException becomes BluetoothLeException, while any other failure is
        /// rethrown as a plain Exception with the original as InnerException, so callers that catch
        /// only BluetoothLeException will not see those. Returns false when the call completes but
        /// the device is not Connected.
        /// </summary>
        public async Task<bool> Connect(IDevice device, bool isAutoConnect = false)
        {
            try
            {
                await _adapter.ConnectToDeviceAsync(device, new ConnectParameters(isAutoConnect, false));
                return device.State == DeviceState.Connected;
            }
            catch (DeviceConnectionException exception)
            {
                throw new BluetoothLeException("DeviceConnectionException occured in Connect()", exception);
            }
            catch (Exception exception)
            {
                throw new Exception("An unknown exception occured in Connect()", exception);
            }
        }

        public async Task Disconnect(IDevice device)
        {
            await _adapter.DisconnectDeviceAsync(device);
        }

        /// <summary>
        /// Returns null without contacting the device when it is not Connected; a malformed
        /// serviceUuid makes Guid.Parse throw FormatException, which is not wrapped here.
        /// </summary>
        public async Task<IService> GetService(IDevice connectedDevice, string serviceUuid)
        {
            if (DeviceState.Connected == connectedDevice.State)
            {
                return await connectedDevice.GetServiceAsync(Guid.Parse(serviceUuid));
            }
            return null;
        }

        /// <summary>
        /// A null service, such as GetService gives for a disconnected device, passes through as
        /// null so a caller can check the chain once at the end.
        /// </summary>
        public async Task<ICharacteristic> GetCharacteristic(IService service, string characteristicUuid)
        {
            if (service != null)
            {
                return await service.GetCharacteristicAsync(System.Guid.Parse(characteristicUuid));
            }
            return null;
        }

        /// <summary>
        /// A null characteristic returns an empty array rather than throwing; every exception from
        /// the read, whatever its type, leaves as BluetoothLeException with the original inside.
        /// </summary>
        public async Task<byte[]> Read(ICharacteristic characteristic)
        {
            byte[] data = new byte[0];
            try
            {
                if (characteristic != null)
                {
                    _logger.Log(LogTag, "read characteristic : " + characteristic.Id);
                    data = await characteristic.ReadAsync();
                    _logger.Log(LogTag, "Read data: " + characteristic.StringValue);
                }
            }
            catch (InvalidOperationException exception)
            {
                throw new BluetoothLeException("InvalidOperationException occured in Read() ", exception);
            }
            catch (CharacteristicReadException exception)
            {
                throw new BluetoothLeException("CharacteristicReadException occured in Read() ", exception);
            }
            catch (Exception exception)
            {
                throw new BluetoothLeException("Exception occured in Read() ", exception);
            }
            return data;
        }

        /// <summary>
        /// A null characteristic counts as a failed write and returns false; otherwise the result
        /// is what WriteAsync reports, and exceptions are wrapped as in Read.
        /// </summary>
        public async Task<bool> Write(ICharacteristic characteristic, byte[] dataBytes)
        {
            bool isWritten;
            try
            {
                if (characteristic != null)
                {
                    isWritten = await characteristic.WriteAsync(dataBytes);
                }
                else isWritten = false;
                _logger.Log(LogTag, isWritten ? "Data written successfully" : "Write data to characteristic failed");
            }
            catch (InvalidOperationException exception)
            {
                throw new BluetoothLeException("InvalidOperationException occured in Write() ", exception);
            }
            catch (ArgumentNullException exception)
            {
                throw new BluetoothLeException("ArgumentNullException occured in Write() ", exception);
            }
            catch (Exception exception)
            {
                throw new BluetoothLeException("Exception occured in Write() ", exception);
            }
            return isWritten;
        }

        /// <summary>
        /// The handler is attached before updates start, so values that arrive as soon as updates
        /// begin reach CharacValueUpdated. A callback is stored only when none exists yet for this
        /// characteristic Id: a later call with a different callback keeps the first, and a null
        /// callback is not stored, so updates for that Id reach no caller. A null characteristic
        /// fails with NullReferenceException, reported as BluetoothLeException. Returns true
        /// whenever it does not throw.
        /// </summary>
        public async Task<bool> StartNotify(ICharacteristic characteristic, Action<string, string, byte[]> callback)
        {
            try
            {
                characteristic.ValueUpdated += CharacValueUpdated;
                await characteristic.StartUpdatesAsync();
                if (!_notificationDictionary.ContainsKey(characteristic.Id))
                {
                    if (callback != null) _notificationDictionary.Add(characteristic.Id, callback);
                }
                _logger.Log(LogTag, "Subcsribed for updates");
            }
            catch (ArgumentNullException exception)
            {
                throw new BluetoothLeException("ArgumentNullException occured in StartNotify() ", exception);
            }
            catch (ArgumentException exception)
            {
                throw new BluetoothLeException("ArgumentException occured in StartNotify() ", exception);
            }
            catch (InvalidOperationException exception)
            {
                throw new BluetoothLeException("InvalidOperationException occured in StartNotify() ", exception);
            }
            catch (Exception exception)
            {
                throw new BluetoothLeException("Exception occured in StartNotify() ", exception);
            }

            return true;
        }

        /// <summary>
        /// A null characteristic does nothing.
        /// </summary>
        public void StopNotify(ICharacteristic characteristic)
        {
            try
            {
                if (characteristic != null)
                {
                    characteristic.ValueUpdated -= CharacValueUpdated;
                    // StopUpdatesAsync is started without being awaited, and the callback entry is
                    // removed straight after, so later updates for this Id find no callback.
                    characteristic.StopUpdatesAsync();
                    _notificationDictionary.Remove(characteristic.Id);
                    _logger.Log(LogTag, "Unsubcsribed for updates : " + characteristic.Id);
                }
            }
            catch (ArgumentNullException exception)
            {
                throw new BluetoothLeException("ArgumentNullException occured in StopNotify() ", exception);
            }
            catch (Exception exception)
            {
                throw new BluetoothLeException("Exception occured in StopNotify() ", exception);
            }
        }

        /// <summary>
        /// Holds one callback, so calling again replaces the previous one. Device connect,
        /// disconnect and loss events are attached only if Bluetooth is on at this moment, while
        /// the state-changed handler is always attached.
        /// </summary>
        public void RegisterConnectionState(Action<IDevice, EnumBleConnectionState> callback)
        {
            _connectionChangeCallback = callback;
            _bluetoothLe.StateChanged += BluetoothLeStateChanged;
            
            if (GetBleState())
            {
                _adapter.DeviceConnected += DeviceConnect;
                _adapter.DeviceDisconnected += DeviceDisconnect;
                _adapter.DeviceConnectionLost += DeviceConnectionLoss;
            }
        }

        /// <summary>
        /// Removing a handler that was never attached has no effect on a C# event, so this works
        /// whether or not the device events were attached at registration.
        /// </summary>
        public void UnRegisterConnectionState()
        {
            _connectionChangeCallback = null;
            _bluetoothLe.StateChanged -= BluetoothLeStateChanged;
            _adapter.DeviceConnected -= DeviceConnect;
            _adapter.DeviceDisconnected -= DeviceDisconnect;
            _adapter.DeviceConnectionLost -= DeviceConnectionLoss;
        }

        public IList<IDevice> GetConnectedDevices()
        {
            return _adapter.ConnectedDevices; 
        }

        /// <summary>
        /// Does not scan; it asks the system for already connected or paired devices offering
        /// either of two service UUIDs from HiInformation, and a malformed constant surfaces as
        /// BluetoothLeException.
        /// </summary>
        private async Task<IList<IDevice>> GetDevicesIos(Guid[] guids)
        {
            IList<IDevice> devices;
            try
            {
                var hiGuidList = new[]
                {
                    Guid.Parse(HiInformation.TaltalinHiServiceV5),
                    Guid.Parse(HiInformation.TaltalinHiServiceV6)
                };
                devices = _adapter.GetSystemConnectedOrPairedDevices(hiGuidList);
            }
            catch (ArgumentNullException exception)
            {
                throw new BluetoothLeException("ArgumentNullException occured in GetDevicesIos() ", exception);
            }
            catch (FormatException exception)
            {
                throw new BluetoothLeException("FormatException occured in GetDevicesIos() ", exception);
            }
            return devices;
        }

        /// <summary>
        /// Serializes IsValidHi, which runs from the DeviceDiscovered handler during a scan.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// Scans for HiScanDuration milliseconds; the timeout handler stops the scan, and each
        /// discovered device that passes IsValidHi is appended. Both handlers are local and removed
        /// in finally, so repeated scans do not stack handlers or add to an earlier list. The list
        /// is returned once StartScanningForDevicesAsync completes.
        /// </summary>
        private async Task<IList<IDevice>> GetDevicesAndroid(Guid[] guids)
        {
            IList<IDevice> devices;
            try
            {
                devices = new List<IDevice>();
                _adapter.ScanTimeout = HiScanDuration;
                EventHandler scanTimeoutHandler = (sender, e) => _adapter.StopScanningForDevicesAsync();
                _adapter.ScanTimeoutElapsed += scanTimeoutHandler;
                
                EventHandler<DeviceEventArgs> deviceDiscoveredHandler = (sender, e) =>
                {
                    if (IsValidHi(e.Device))
                    {
                        devices.Add(e.Device);
                    }
                    _logger.Log(LogTag, "Discovered: " + e.Device.Name);
                };
                _adapter.DeviceDiscovered += deviceDiscoveredHandler;
                try
                {
                    await _adapter.StartScanningForDevicesAsync();
                }
                finally
                {
                    _adapter.ScanTimeoutElapsed -= scanTimeoutHandler;
                    _adapter.DeviceDiscovered -= deviceDiscoveredHandler;
                }
                return devices;
            }
            catch (NotSupportedException exception)
            {
                throw new BluetoothLeException("NotSupportedException occured in GetDevicesAndroid() ", exception);
            }
        }

        /// <summary>
        /// Walks the advertisement records in order, keeping its flags across records so the two
        /// record types may come in either order. A manufacturer record that fails FilterTaltalinHi
        /// rejects the device at once. True is returned as soon as both a matching manufacturer
        /// record and a matching incomplete 128-bit UUID list have been seen. A device lacking
        /// either record returns false. Record types are compared by enum name.
        /// </summary>
        private bool IsValidHi(IDevice bleDevice)
        {
            lock (_lockObject)
            {
                bool isValidTaltalin = false;
                bool isValidNonCross = false;
                foreach (var adv in bleDevice.AdvertisementRecords)
                {
                    if (adv.Type.ToString().Equals("ManufacturerSpecificData"))
                    {
                        isValidTaltalin = FilterTaltalinHi(adv.Data);
                        if (!isValidTaltalin) return false;
                    }
                    if (adv.Type.ToString().Equals("UuidsIncomplete128Bit"))
                        isValidNonCross = FilterNonCrossHi(adv.Data);

                    if (isValidTaltalin && isValidNonCross) return true;
                }    
                return false;
            }
        }

        /// <summary>
        /// Hex-encodes the whole record in lowercase and in received byte order, for example bytes
        /// {0xAB, 0x0C} become "ab0c", then compares it with the constant UUID with dashes removed
        /// and lowercased. The entire string must match, so a record listing more than one UUID
        /// does not pass.
        /// </summary>
        private bool FilterNonCrossHi(byte[] uuidsIncomplete128BitRecord)
        {
            StringBuilder stringBuilderformattedUuid = new StringBuilder(uuidsIncomplete128BitRecord.Length * 2);
            foreach (byte byteperformattedUuid in uuidsIncomplete128BitRecord)
            {
                stringBuilderformattedUuid.AppendFormat("{0:x2}", byteperformattedUuid);
            }
            const string unformattedUuid = "7D74F4BD-C74A-4431-862C-CCE884371592"; // non cross hiprotect uuid  
            return unformattedUuid.Replace("-", "").ToLower().Equals(stringBuilderformattedUuid.ToString());
        }

        /// <summary>
        /// Parses the identifier two hex digits at a time and swaps the first two bytes, matching
        /// the little-endian company identifier that opens BLE manufacturer-specific data; "ABCD"
        /// would give {0xAB, 0xCD}, swapped to {0xCD, 0xAB}. Only as many leading bytes as the
        /// identifier yields are compared, and the rest of the record is ignored.
        /// </summary>
        private bool FilterTaltalinHi(byte[] advertismentData)
        {
            try
            {
                var taltalinBytes = Enumerable.Range(0, TaltalinCompanyIdentifier.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(TaltalinCompanyIdentifier.Substring(x, 2), 16)).ToArray();
                var value = taltalinBytes[0];
                taltalinBytes[0] = taltalinBytes[1];
                taltalinBytes[1] = value;

                for (var i = 0; i < taltalinBytes.Length; i++)
                {
                    if (advertismentData[i] != taltalinBytes[i])
                    {
                        return false;
                    }
                }
            }
            catch (ArgumentNullException exception)
            {
                throw new BluetoothLeException("ArgumentNullException occured in FilterTaltalinHi() ", exception);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new BluetoothLeException("ArgumentOutOfRangeException occured in FilterTaltalinHi() ", exception);
            }
            catch (FormatException exception)
            {
                throw new BluetoothLeException("FormatException occured in FilterTaltalinHi() ", exception);
            }
            catch (OverflowException exception)
            {
                throw new BluetoothLeException("OverflowException occured in FilterTaltalinHi() ", exception);
            }
            return true;
        }

        /// <summary>
        /// Only On and Off are forwarded, with a null device because the event concerns the radio
        /// rather than a device; other states are logged and ignored.
        /// </summary>
        private void BluetoothLeStateChanged(object sender, BluetoothStateChangedArgs args)
        {
            _logger.Log(LogTag, "BluetoothLeStateChanged event fired");
            if (BluetoothState.On == args.NewState)
            {
                _connectionChangeCallback?.Invoke(null, EnumBleConnectionState.BluetoothTurnedOn);
            }
            else if (BluetoothState.Off == args.NewState)
            {
                _connectionChangeCallback?.Invoke(null, EnumBleConnectionState.BluetoothTurnedOff);
            }
        }

        private void DeviceConnect(object sender, DeviceEventArgs args)
        {
            _logger.File(LogTag, "DeviceConnected event fired");
            _connectionChangeCallback?.Invoke(args.Device, EnumBleConnectionState.RfModeConnected);
        }

        private void DeviceDisconnect(object sender, DeviceEventArgs args)
        {
            _logger.File(LogTag, "DeviceDisconnected event fired");
            _connectionChangeCallback?.Invoke(args.Device, EnumBleConnectionState.RfModeDisconnected);
        }

        /// <summary>
        /// An orderly disconnect and a lost connection both reach the caller as RfModeDisconnected.
        /// </summary>
        private void DeviceConnectionLoss(object sender, DeviceErrorEventArgs args)
        {
            _logger.Log(LogTag, "DeviceConnectionLost event fired");
            _connectionChangeCallback?.Invoke(args.Device, EnumBleConnectionState.RfModeDisconnected);
        }

        /// <summary>
        /// Looks up the callback by characteristic Id and passes it the characteristic Id and the
        /// owning device Id as strings, plus the current value. The Id is rebuilt from its
        /// uppercased string, which parses to an equal Guid. A missing entry means no callback
        /// runs. The listed exceptions, including ones thrown by the callback, are logged rather
        /// than rethrown because this runs as an event handler; other types propagate.
        /// </summary>
        private void CharacValueUpdated(object sender, CharacteristicUpdatedEventArgs args)
        {
            try
            {
                _logger.Log(LogTag, "Characteristic value updated");
		ICharacteristic characteristic = args.Characteristic;
		string guidId = args.Characteristic.Id.ToString();
		guidId = guidId.ToUpper();
		Guid uId = new Guid(guidId);
		Action<string, string, byte[]> callback;
		_notificationDictionary.TryGetValue(uId, out callback);
		callback?.Invoke(characteristic.Id.ToString(), args.Characteristic.Service.Device.Id.ToString(), characteristic.Value);
            
            }
            catch (ArgumentNullException exception)
            {
                _logger.File(LogTag,"ArgumentNullException occured in CharacValueUpdated() " + exception);
            }
            catch (FormatException exception)
            {
                _logger.File(LogTag, "FormatException occured in CharacValueUpdated() " + exception);
            }
            catch (OverflowException exception)
            {
                _logger.File(LogTag, "OverflowException occured in CharacValueUpdated() " + exception);
            }
        }

        /// <summary>
        /// Static, so every BleAdapter instance shares one adapter and one Bluetooth state source,
        /// and event subscriptions made by any instance live on that shared adapter.
        /// </summary>
        private static readonly IAdapter _adapter = CrossBluetoothLE.Current.Adapter;
        private static readonly IBluetoothLE _bluetoothLe = CrossBluetoothLE.Current;
        private readonly ILogger _logger;
        /// <summary>
        /// Per-instance map from characteristic Id to the callback given to StartNotify; StopNotify
        /// removes entries by Id, and CharacValueUpdated reads them.
        /// </summary>
        private readonly Dictionary<Guid, Action<string, string, byte[]>> _notificationDictionary;
        /// <summary>
        /// Set by RegisterConnectionState and cleared by UnRegisterConnectionState; the handlers
        /// use ?.Invoke, so events arriving after clearing are ignored.
        /// </summary>
        private Action<IDevice, EnumBleConnectionState> _connectionChangeCallback;
        private bool _resultManufacturerSpecificData;
        private bool _resultUuidsIncomplete128Bit;
    }
}
