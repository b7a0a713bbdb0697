/*
 * Maintains lists of the devices bonded to the left and right sides, plus a combined list with no
 * duplicate addresses. StartBondedDeviceDiscovery replaces all three lists and, one second later,
 * sends request code 1 to both sides. Each side answers through notifications on the bonded-device
 * characteristic that RegisterBondedDeviceInfo subscribes to. Each 8-byte record is parsed,
 * filtered by type, filed by side using the configured RF addresses, merged into the combined list
 * and reported to the UI. The clear methods send request code 2 with a handle and rerun discovery
 * two seconds later in a task continuation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.Manager;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;
using System;
using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.BondedDevices
{
    public class BondingService : IBondingService
    {
        const string LogTag = "BondedDeviceManager";

        /// <summary>
        /// The per-side lists keep the handle each side reported for a device, which
        /// ClearBondedDevice needs in binaural mode. All three lists stay null until
        /// StartBondedDeviceDiscovery runs.
        /// </summary>
        private List<BondedDevice> _bondedDeviceListRight;
        private List<BondedDevice> _bondedDeviceListLeft;
        private List<BondedDevice> _bondedDeviceList;
        readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly IBleAnswerParser _bleAnswerParser;
        private readonly IBleNotificationManager _bleNotificationManager;
        private readonly IBondedDeviceProcessor _bondedDeviceProcessor;
        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly IBleDeviceAccess _bleDeviceAccess;
        private readonly PairedHis _pairedHis;
        private readonly ILogger _logger;
        private FirmwareVolumeTuning _firmwareVolumeTuning;


        /// <summary>
        /// Resolves the adapter on first use; if creating it throws, the exception is logged and
        /// null is returned instead.
        /// </summary>
        IBleAdapter _bleAdapter
        {
            get
            {
                try
                {
                    return _bleAdapterObj.Value;
                }
                catch (Exception e)
                {
                    _logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + e.StackTrace);
                    return null;
                }
            }
        }

        public BondingService(Lazy<IBleAdapter> bleAdapter,
            IFoundationConfigurationManager configurationManager,
            ILogger logger,
            IBleNotificationManager bleNotificationManager,
            IBondedDeviceProcessor bondedDeviceProcessor,
            IBleAnswerParser bleAnswerParser,
            IBleDeviceAccess deviceAccess,
            PairedHis pairedHis, FirmwareVolumeTuning firmwareVolumeTuning)
        {
            _bleAdapterObj = bleAdapter;
            _configurationManager = configurationManager;
            _logger = logger;
            _bleNotificationManager = bleNotificationManager;
            _bondedDeviceProcessor = bondedDeviceProcessor;
            _bleAnswerParser = bleAnswerParser;
            _bleDeviceAccess = deviceAccess;
            _pairedHis = pairedHis;
            _firmwareVolumeTuning = firmwareVolumeTuning;
        }

        public IList<BondedDevice> GetAllBondedDevices()
        {
            // Returns the live combined list, not a copy. It is null before the first discovery,
            // and the next discovery swaps in a new list rather than updating this one.
            return _bondedDeviceList;
        }

        public void ClearAllBondedDevice()
        {
            // Sends request code 2 with handle 0 to both sides, then rediscovers after two
            // seconds. Discovery adds its own one-second wait, so the fresh request goes out about
            // three seconds later.
            _bleDeviceAccess.SendBondedDeviceRequest(2, 0, EnumEarSide.Both);
            Task.Delay(2000).ContinueWith((t) => { StartBondedDeviceDiscovery(); });
        }
        public void ClearBondedDevice(BondedDevice device)
        {
            bool isBinuaralPairing = _configurationManager.IsBinuaralPairing;

            if (isBinuaralPairing)
            {
                // In binaural mode a device has a separate handle on each side, found by address
                // in that side's list. A handle of 0 means the device was not found there, and
                // nothing is sent for that side.
                byte rightHandle = GetDeviceHandle(_bondedDeviceListRight, device);
                byte leftHandle = GetDeviceHandle(_bondedDeviceListLeft, device);

                if (rightHandle != 0)
                {
                    _bleDeviceAccess.SendBondedDeviceRequest(2, rightHandle, EnumEarSide.Right);
                    _logger.Log(LogTag, "Sent bonded device clear command for right: " + rightHandle);
                }

                if (leftHandle != 0)
                {
                    // The left request goes out 500 ms after the right one; the log line below
                    // runs at once, before the send.
                    Task.Delay(500).ContinueWith((arg) =>
                    {
                        _bleDeviceAccess.SendBondedDeviceRequest(2, leftHandle, EnumEarSide.Left);
                    });
                    _logger.Log(LogTag, "Sent bonded device clear command for left: " + leftHandle);
                }
            }
            else
            {
                // Without binaural pairing, the device's own handle is sent to the configured
                // paired side.
                _bleDeviceAccess.SendBondedDeviceRequest(2, device.DeviceHandle, _configurationManager.PairedHiSide);
                _logger.Log(LogTag, "Sent bonded device clear command for " + _configurationManager.PairedHiSide + " : Device handle" + device.DeviceHandle);
            }

            // The device leaves the combined list at once; the per-side lists keep it until
            // discovery reruns two seconds later and replaces them.
            _bondedDeviceList.Remove(device);
            Task.Delay(2000).ContinueWith((t) => { StartBondedDeviceDiscovery(); });
        }

        /// <summary>
        /// Subscribes BondedDeviceInfoNotificationReceived to the bonded-device characteristic of
        /// the given device; returns false only when the device is null.
        /// </summary>
        public async Task<bool> RegisterBondedDeviceInfo(IDevice hi)
        {
            if (hi != null)
            {
                var bondedDeviceConfig = _pairedHis.GetCharacteristic(hi, "34DFC7CB-5252-430B-BA6D-DF2FE87914E7");
                await _bleAdapter.StartNotify(bondedDeviceConfig, BondedDeviceInfoNotificationReceived);                
                return true;
            }
            return false;
        }

        public async Task UnregisterBondedDeviceInfo(IDevice hi)
        {
            if (hi != null)
            {
                var bondedDeviceConfig = _pairedHis.GetCharacteristic(hi, "34DFC7CB-5252-430B-BA6D-DF2FE87914E7");
                _bleAdapter.StopNotify(bondedDeviceConfig);                
            }
        }

        public void StartBondedDeviceDiscovery()
        {
            // New lists replace the old ones, so a list obtained earlier from GetAllBondedDevices
            // keeps its old entries and no longer receives updates.
            _bondedDeviceList = new List<BondedDevice>();
            _bondedDeviceListLeft = new List<BondedDevice>();
            _bondedDeviceListRight = new List<BondedDevice>();

            // Sends request code 1 with handle 0 to both sides; each 8-byte record comes back
            // through BondedDeviceInfoNotificationReceived.
            Task.Delay(1000).ContinueWith((t) =>
            {
                _bleDeviceAccess.SendBondedDeviceRequest(1, 0, EnumEarSide.Both);
            });
        }
        #region Private Methods
        private void BondedDeviceInfoNotificationReceived(string characteristic, string hiId, byte[] data)
        {
            // A hiId that matches neither configured RF address gives None. Such a device is not
            // filed by side, but it is still merged into the combined list.
            EnumEarSide earSide = GetEarSide(hiId);

            // This is the same 8-byte check the parser makes, so the parser does not return null
            // here.
            if (data != null && data.Length == 8)
            {
                dynamic answer = _bleAnswerParser.Parse("34DFC7CB-5252-430B-BA6D-DF2FE87914E7", data);
                BondedDevice bondedDevice = answer;
                // HiBas records are always kept, and HiBasNx records only when the firmware is not
                // a lower version. Any other type is dropped without notifying the UI.
                if (bondedDevice.DeviceType == EnumBondedDeviceType.HiBas || (!_firmwareVolumeTuning.IsLowerVersionFirmware() &&
                  bondedDevice.DeviceType == EnumBondedDeviceType.HiBasNx))
                {
                    _logger.Log(LogTag, "Device Type: " + bondedDevice.DeviceType + " :: DeviceHandle: " + bondedDevice.DeviceHandle);

                    switch (earSide)
                    {
                        case EnumEarSide.Left:
                            _bondedDeviceListLeft.Add(bondedDevice);
                            break;
                        case EnumEarSide.Right:
                            _bondedDeviceListRight.Add(bondedDevice);
                            break;
                        default:
                            _logger.Log(LogTag,
                                "Deafult case executed in switch : EnumEarSide.None or EnumEarSide.Both");
                            break;
                    }
                    // Merging by address means a device bonded to both sides appears once in the
                    // combined list, while each side's list keeps it with its own handle.
                    _bondedDeviceList = _bondedDeviceProcessor.MergeBondedDeviceList(_bondedDeviceList,bondedDevice);
                    // The UI is notified once per accepted record, even when the merge added
                    // nothing new.
                    _bleNotificationManager.NotifyUi(characteristic, null);
                }
            }
        }

        /// <summary>
        /// Returns the handle of the first entry whose address matches, or 0 when none does.
        /// </summary>
        private byte GetDeviceHandle(List<BondedDevice> deviceList,BondedDevice device)
        {
            foreach (var bondedDevice in deviceList)
            {
                if (CompareDeviceAddress(bondedDevice.DeviceAddress, device.DeviceAddress))
                {
                    return bondedDevice.DeviceHandle;
                }
            }
            return 0;
        }

        private EnumEarSide GetEarSide(string hiId)
        {
            // Exact string comparison with the configured addresses, with left checked first; hiId
            // must not be null.
            if (hiId.Equals(_configurationManager.RfAddressLeft))
            {
                return EnumEarSide.Left;
            }
            else if (hiId.Equals(_configurationManager.RfAddressRight))
            {
                return EnumEarSide.Right;
            }

            return EnumEarSide.None;
        }

        private bool CompareDeviceAddress(byte[] address1, byte[] address2)
        {
            bool isMatching = true;

            for (int i = 0; i < address1.Length; i++)
            {
                if (address1[i] != address2[i])
                {
                    isMatching = false;
                }
            }

            return isMatching;
        }

        private bool IsPhoneClipDevice(BondedDevice bondedDevice)
        {
            switch (bondedDevice.DeviceType)
            {
                case EnumBondedDeviceType.SmartPhone:
                case EnumBondedDeviceType.OBLE:
                case EnumBondedDeviceType.Rfu:
                case EnumBondedDeviceType.HiBasNx:
                case EnumBondedDeviceType.RemoteCtrlReceiver:
                case EnumBondedDeviceType.Tablet:
                case EnumBondedDeviceType.HiCom:
                case EnumBondedDeviceType.Tv:
                    return true;
            }
            return false;
        }
        #endregion
    }
}
