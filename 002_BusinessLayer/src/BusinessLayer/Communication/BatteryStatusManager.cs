/*
 * Tracks the battery level of the left and right hearing instruments over the standard BLE Battery
 * Service. It keeps the latest reading per ear side in one dictionary that every path writes to.
 * ReadBatteryStatus polls each paired device through the adapter. RegisterBatteryStatus subscribes
 * to notifications, and their handler updates the same dictionary and pushes it to the UI
 * notification manager. Both ear entries start at InvalidBatteryLevel, so a side that has not been
 * read reports -1.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class BatteryStatusManager : IBatteryStatusManager
    {
        private const string LogTag = "BatteryStatusManager";
        private const string BatteryServiceUuid = "0000180F-0000-1000-8000-00805F9B34FB";
        private const string BatteryStatusUuid = "00002A19-0000-1000-8000-00805F9B34FB";
        public int InvalidBatteryLevel { get; }
        public int LowBatteryThreshold { get; }
        /// <summary>
        /// Shared state: this same instance is returned by ReadBatteryStatus and
        /// GetLatestBatteryStatus and is passed to NotifyUi, so holders of it see later updates
        /// from polls and notifications.
        /// </summary>
        private readonly Dictionary<EnumEarSide, int> _batteryStatusDictionary;
        private readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly IBleAnswerParser _bleAnswerParser;
        private readonly IBleNotificationManager _bleNotificationManager;
        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly ILogger _logger;
        private readonly IAppCenterTracker _appCenterTracker;
        private readonly PairedHis _pairedHis;

        public BatteryStatusManager(IFoundationConfigurationManager configurationManager, PairedHis pairedHis,
            Lazy<IBleAdapter> bleAdapter, IBleAnswerParser bleAnswerParser, ILogger logger, IAppCenterTracker appCenterTracker, IBleNotificationManager bleNotificationManager)
        {
            _configurationManager = configurationManager;
            _pairedHis = pairedHis;
            _bleAdapterObj = bleAdapter;
            _bleAnswerParser = bleAnswerParser;
            _logger = logger;
            _bleNotificationManager = bleNotificationManager;
            _appCenterTracker = appCenterTracker;
            // The -1 sentinel is also what the private read returns on any handled failure.
            InvalidBatteryLevel = -1;
            LowBatteryThreshold = 20;
            _batteryStatusDictionary = new Dictionary<EnumEarSide, int>{
                {EnumEarSide.Left,InvalidBatteryLevel},
                {EnumEarSide.Right,InvalidBatteryLevel}};
        }

        /// <summary>
        /// Resolves the lazily created adapter on each access; if creating it throws, the exception
        /// is logged and null is returned instead of being rethrown.
        /// </summary>
        private IBleAdapter _bleAdapter
        {
            get
            {
                try
                {
                    return _bleAdapterObj.Value;
                }
                catch (Exception exception)
                {
                    _logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + exception.StackTrace);
                    return null;
                }
            }
        }
        /// <summary>
        /// Reads left, then right, awaiting each read before starting the next. A side whose device
        /// is null keeps its previous entry, which is -1 until a reading arrives.
        /// </summary>
        public async Task<Dictionary<EnumEarSide, int>> ReadBatteryStatus()
        {
            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;
            try
            {
                if (leftHi != null)
                {
                    _batteryStatusDictionary[EnumEarSide.Left] = await ReadBatteryStatus(leftHi);
                }
                if (rightHi != null)
                {
                    _batteryStatusDictionary[EnumEarSide.Right] = await ReadBatteryStatus(rightHi);
                }
                // Returns the shared dictionary itself, not a copy.
                return _batteryStatusDictionary;
            }
            catch (ArgumentNullException exception)
            {
                _logger.Log(LogTag, "ArgumentNullException occured in ReadBatteryStatus()\n" + exception.Message + "\n" + exception.StackTrace);
                _logger.File(LogTag, "ArgumentNullException occured in ReadBatteryStatus()\n" + exception.Message + "\n" + exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
                throw new BluetoothLeException("ArgumentNullException occured in ReadBatteryStatus", exception);
            }
            catch (ArgumentException exception)
            {
                _logger.Log(LogTag, "ArgumentException occured in ReadBatteryStatus()\n" + exception.Message + "\n" + exception.StackTrace);
                _logger.File(LogTag, "ArgumentException occured in ReadBatteryStatus()\n" + exception.Message + "\n" + exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
                throw new BluetoothLeException("ArgumentException occured in ReadBatteryStatus", exception);
            }
        }

        /// <summary>
        /// Subscribes using the characteristic cached in PairedHis rather than one fetched from the
        /// adapter, so the battery level characteristic must already have been stored through
        /// SetCharacteristic. Returns false only for a null device; otherwise it returns true once
        /// StartNotify completes, whatever StartNotify itself returns.
        /// </summary>
        public async Task<bool> RegisterBatteryStatus(IDevice hi)
        {
            if (hi != null)
            {
                var characteristic = _pairedHis.GetCharacteristic(hi, BatteryStatusUuid);
                await _bleAdapter.StartNotify(characteristic, BatteryStatusNotificationReceived);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Stops notifications on the cached battery characteristic; a null device does nothing.
        /// </summary>
        public async Task UnRegisterBatteryStatus(IDevice hi)
        {
            if (hi != null)
            {
                var characteristic = _pairedHis.GetCharacteristic(hi, BatteryStatusUuid);
                _bleAdapter.StopNotify(characteristic);
            }
        }
        public Dictionary<EnumEarSide, int> GetLatestBatteryStatus()
        {
            return _batteryStatusDictionary;
        }
        /// <summary>
        /// Finds the Battery Service and its level characteristic on the device, reads the raw
        /// bytes and has the answer parser turn them into a level, keyed by the characteristic
        /// UUID. Returns InvalidBatteryLevel when the device is null, when the characteristic is
        /// not found, or when the adapter throws BluetoothLeException; other exceptions reach the
        /// caller.
        /// </summary>
        private async Task<int> ReadBatteryStatus(IDevice hi)
        {
            try
            {
                if (hi != null)
                {
                    var service = await _bleAdapter.GetService(hi, BatteryServiceUuid);
                    var characteristic = await _bleAdapter.GetCharacteristic(service, BatteryStatusUuid);
                    if (characteristic != null)
                    {
                        var data = await _bleAdapter.Read(characteristic);
                        return _bleAnswerParser.Parse(BatteryStatusUuid, data);
                    }
                }
            }
            catch (BluetoothLeException exception)
            {
                _logger.File(LogTag, exception.Message + exception.StackTrace);
            }
            return InvalidBatteryLevel;
        }
        /// <summary>
        /// Callback for battery level notifications. A sender matching neither configured RF
        /// address is stored under EnumEarSide.Invalid, which adds a third key to the dictionary.
        /// After each update the whole dictionary goes to the UI. Parse failures are logged and
        /// tracked; the dictionary is left unchanged and the UI is not notified.
        /// </summary>
        private void BatteryStatusNotificationReceived(string charactersticUuid, string hiId, byte[] data)
        {
            try
            {
                var hiEarSide = GetEarSide(hiId);
                int batteryLevel = _bleAnswerParser.Parse(charactersticUuid, data);
                if (_batteryStatusDictionary.ContainsKey(hiEarSide))
                {
                    _batteryStatusDictionary[hiEarSide] = batteryLevel;
                }
                else
                {
                    _batteryStatusDictionary.Add(hiEarSide, batteryLevel);
                }
                _bleNotificationManager.NotifyUi(charactersticUuid, _batteryStatusDictionary);
            }
            catch (AnswerParserException exception)
            {
                _logger.Log(LogTag, "AnswerParserException occured in BatteryStatusNotificationReceived()\n" + exception.Message + "\n" + exception.StackTrace);
                _logger.File(LogTag, "AnswerParserException occured in BatteryStatusNotificationReceived()\n" + exception.Message + "\n" + exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
            }
        }
        /// <summary>
        /// Maps a device id to an ear side by string equality with the configured left and right RF
        /// addresses, left checked first; anything else yields Invalid.
        /// </summary>
        private EnumEarSide GetEarSide(string hiId)
        {
            EnumEarSide hiEarSide;
            if (hiId.Equals(_configurationManager.RfAddressLeft))
            {
                hiEarSide = EnumEarSide.Left;
            }
            else if (hiId.Equals(_configurationManager.RfAddressRight))
            {
                hiEarSide = EnumEarSide.Right;
            }
            else
            {
                hiEarSide = EnumEarSide.Invalid;
            }
            return hiEarSide;
        }
    }
}
