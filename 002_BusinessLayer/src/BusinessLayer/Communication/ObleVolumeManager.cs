/*
 * Keeps each hearing instrument's OBLE volume and mute state as its latest two-byte payload and
 * turns the pair into one slider value for the UI. Payloads come either from explicit reads of the
 * mute-state characteristic on the TaltalinHi service or from notifications subscribed through
 * RegisterObleVolume. Both paths replace the per-side buffers, which GetObleSliderValue combines
 * according to the configured paired side. SendObleVolumeCommand works the other way, splitting a
 * slider value into a volume byte and a mute state for the device access layer.
 */
using System;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;


namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class ObleVolumeManager : IObleVolumeManager
    {
        private const string LogTag = "ObleVolumeManager";
        /// <summary>
        /// Every accepted payload must have exactly this many bytes: byte 0 holds the volume and
        /// byte 1 the mute state.
        /// </summary>
        private const int ObleVolumeDataLength = 2;
        private const string ObleMuteStateUuid = "8B820C6D-0F0C-40BB-B422-3770FA72A864";
        public int ObleStepCount => 19;
        private readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly IBleNotificationManager _bleNotificationManager;
        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly IBleDeviceAccess _bleDeviceAccess;
        private readonly ILogger _logger;
        private readonly IAppCenterTracker _appCenterTracker;
        /// <summary>
        /// Latest raw payloads per side; null until read, and set back to null when a read fails.
        /// </summary>
        private byte[] _leftOble;
        private byte[] _rightOble;
        private readonly PairedHis _pairedHis;

        public ObleVolumeManager(Lazy<IBleAdapter> bleAdapter, IFoundationConfigurationManager configurationManager,
            ILogger logger, PairedHis pairedHis, IBleNotificationManager bleNotificationManager, IBleDeviceAccess bleDeviceAccess
            , IAppCenterTracker appCenterTracker)
        {
            _bleAdapterObj = bleAdapter;
            _configurationManager = configurationManager;
            _logger = logger;
            _pairedHis = pairedHis;
            _bleNotificationManager = bleNotificationManager;
            _bleDeviceAccess = bleDeviceAccess;
            _appCenterTracker = appCenterTracker;
        }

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
        /// Reads left, then right, awaiting each read before the next, and then derives the slider
        /// value from the buffers. A side with no device keeps its previous buffer.
        /// </summary>
        public async Task<int> ReadObleVolume()
        {
            try
            {
                if (_pairedHis.LeftHi != null)
                {
                    _leftOble = await ReadObleVolume(_pairedHis.LeftHi);
                }
                if (_pairedHis.RightHi != null)
                {
                    _rightOble = await ReadObleVolume(_pairedHis.RightHi);
                }
                return GetObleSliderValue();
            }
            catch (ArgumentNullException exception)
            {
                _logger.File(LogTag, "ArgumentNullException occured in ReadObleVolume()\n" + exception.Message + "\n" + exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
                throw new BluetoothLeException("ArgumentNullException occured in ReadObleVolume", exception);
            }
            catch (ArgumentException exception)
            {
                _logger.File(LogTag, "ArgumentException occured in ReadObleVolume()\n" + exception.Message + "\n" + exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
                throw new BluetoothLeException("ArgumentException occured in ReadObleVolume", exception);
            }
        }

        public int GetLatestObleVolume()
        {
            return GetObleSliderValue();
        }
        /// <summary>
        /// Uses the characteristic cached in PairedHis for this device and returns true once
        /// StartNotify completes; it returns false only for a null device.
        /// </summary>
        public async Task<bool> RegisterObleVolume(IDevice hi)
        {
            if (hi != null)
            {
                var characteristic = _pairedHis.GetCharacteristic(hi, ObleMuteStateUuid);
                await _bleAdapter.StartNotify(characteristic, ObleVolumeNotificationReceived);
                return true;
            }
            return false;
        }
        public async Task UnRegisterObleVolume(IDevice hi)
        {
            if (hi != null)
            {
                var characteristic = _pairedHis.GetCharacteristic(hi, ObleMuteStateUuid);
                _bleAdapter.StopNotify(characteristic);
            }
        }
        /// <summary>
        /// Inverse of the slider mapping: slider 0 sends volume 0 with the muted state, and any
        /// other value sends that value minus one with the unmuted state, so slider 5 becomes
        /// volume byte 4.
        /// </summary>
        public void SendObleVolumeCommand(int obleSliderValue)
        {
            byte obleVolume = obleSliderValue == 0 ? (byte)0 : (byte)(obleSliderValue - 1);
            var obleMuteState = obleSliderValue == 0 ? EnumObleMuteState.Mutedstate : EnumObleMuteState.Unmutedstate;
            _bleDeviceAccess.SendObleVolumeCommand(obleVolume, obleMuteState);
        }
        /// <summary>
        /// Payloads that are null, not two bytes long, or from a device matching neither configured
        /// RF address are dropped. The UI is still notified, with the slider value computed from
        /// the current buffers.
        /// </summary>
        private void ObleVolumeNotificationReceived(string characteristicUuid, string hiId, byte[] data)
        {
            var hiEarSide = GetEarSide(hiId);
            if (data != null && (ObleVolumeDataLength == data.Length))
            {
                if (hiEarSide == EnumEarSide.Left)
                {
                    _leftOble = data;
                }
                else if (EnumEarSide.Right == hiEarSide)
                {
                    _rightOble = data;
                }
            }
            _bleNotificationManager.NotifyUi(characteristicUuid, GetObleSliderValue());
        }
        /// <summary>
        /// Returns the raw characteristic bytes, or null when the device is null or the adapter
        /// throws BluetoothLeException; other exceptions propagate to ReadObleVolume.
        /// </summary>
        private async Task<byte[]> ReadObleVolume(IDevice hi)
        {
            try
            {
                if (hi != null)
                {
                    var service = await _bleAdapter.GetService(hi, Services.TaltalinHi);
                    var characteristic = await _bleAdapter.GetCharacteristic(service, ObleMuteStateUuid);
                    return await _bleAdapter.Read(characteristic);
                }
            }
            catch (BluetoothLeException exception)
            {
                _logger.File(LogTag, exception.Message + exception.StackTrace);
            }
            return null;
        }
        /// <summary>
        /// Matches the id by string equality with the configured left and right RF addresses, left
        /// checked first; anything else yields Invalid.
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
        /// <summary>
        /// Returns -1 when a buffer needed for the configured paired side is missing or is not two
        /// bytes long. For Both, the volume bytes are averaged with integer division and the mute
        /// bytes are combined with bitwise OR. Example: left volume 5 and right volume 6 give (5 +
        /// 6) / 2 = 5; if the mute value is unmuted, one is added, giving 6. When the mute value
        /// matches neither state, the computed volume is returned unchanged.
        /// </summary>
        private int GetObleSliderValue()
        {
            int sliderValue = -1;
            var muteState = -1;
            if (EnumEarSide.Both == _configurationManager.PairedHiSide)
            {
                if (_leftOble != null && _rightOble != null && ObleVolumeDataLength == _leftOble.Length
                    && ObleVolumeDataLength == _rightOble.Length)
                {
                    sliderValue = (_leftOble[0] + _rightOble[0]) / 2;
                    muteState = _leftOble[1] | _rightOble[1];
                }
            }
            else if (_configurationManager.PairedHiSide == EnumEarSide.Left)
            {
                if (_leftOble != null && ObleVolumeDataLength == _leftOble.Length)
                {
                    sliderValue = _leftOble[0];
                    muteState = _leftOble[1];
                }
            }
            else if (EnumEarSide.Right == _configurationManager.PairedHiSide)
            {
                if (_rightOble != null && (ObleVolumeDataLength == _rightOble.Length))
                {
                    sliderValue = _rightOble[0];
                    muteState = _rightOble[1];
                }
            }
            // Adding one keeps slider 0 reserved for mute, which matches the minus one in
            // SendObleVolumeCommand.
            if ((int)EnumObleMuteState.Unmutedstate == muteState)
            {
                sliderValue++;
            }
            else if (muteState == (int)EnumObleMuteState.Mutedstate)
            {
                sliderValue = 0;
            }
            return sliderValue;
        }
    }
}
