/*
 * Holds the currently paired left and right hearing instruments and, for each side, a cache of its
 * BLE characteristics keyed by UUID string. Callers choose devices by ear side. Characteristic
 * lookups go to the left or right cache by matching the device Id against the stored devices. The
 * managers use it to decide which devices to address and which cached characteristic to subscribe
 * to.
 */
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class PairedHis
    {
        private readonly IDictionary<string, ICharacteristic> _leftCharacteristics = new Dictionary<string, ICharacteristic>();
        private readonly IDictionary<string, ICharacteristic> _rightCharacteristics = new Dictionary<string, ICharacteristic>();
        public IDevice LeftHi { get; set; }
        public IDevice RightHi { get; set; }

        /// <summary>
        /// Only Left and Right are stored; Both, Invalid and any other side are ignored without
        /// error.
        /// </summary>
        public void SetHi(EnumEarSide earSide, IDevice hiDevice)
        {
            if (earSide == EnumEarSide.Left)
            {
                LeftHi = hiDevice;
            }
            else if (EnumEarSide.Right == earSide)
            {
                RightHi = hiDevice;
            }
        }
        public IDevice GetHi(EnumEarSide earSide)
        {
            if (earSide == EnumEarSide.Left)
            {
                return LeftHi;
            }
            if (EnumEarSide.Right == earSide)
            {
                return RightHi;
            }
            return null;
        }
        /// <summary>
        /// Returns a new list on each call. For Both the order is left, then right; a side with no
        /// device adds nothing, so the list may be empty.
        /// </summary>
        public IList<IDevice> GetList(EnumEarSide earSide)
        {
            IList<IDevice> devices = new List<IDevice>();
            if (EnumEarSide.Both == earSide)
            {
                if (LeftHi != null)
                {
                    devices.Add(LeftHi);
                }
                if (RightHi != null)
                {
                    devices.Add(RightHi);
                }
            }
            else if (earSide == EnumEarSide.Left)
            {
                if (LeftHi != null)
                {
                    devices.Add(LeftHi);
                }
            }
            else if (EnumEarSide.Right == earSide)
            {
                if (RightHi != null)
                {
                    devices.Add(RightHi);
                }
            }
            return devices;
        }
        public IList<IDevice> GetList()
        {
            IList<IDevice> devices = new List<IDevice>();
            if (LeftHi != null)
            {
                devices.Add(LeftHi);
            }
            if (RightHi != null)
            {
                devices.Add(RightHi);
            }
            return devices;
        }
        /// <summary>
        /// Clears only the device references; the characteristic caches remain until
        /// ClearCharacteristics is called.
        /// </summary>
        public void ResetHis()
        {
            LeftHi = null;
            RightHi = null;
        }
        /// <summary>
        /// Prefers the right device and falls back to the left; returns null when neither is set.
        /// </summary>
        public IDevice GetMasterHi()
        {
            return RightHi ?? LeftHi;
        }

        /// <summary>
        /// The left device is matched first, so if both sides hold the same Id, the left cache is
        /// used. Returns null when the device matches neither side or when the UUID has not been
        /// cached.
        /// </summary>
        public ICharacteristic GetCharacteristic(IDevice hiDevice, string characteristicsId)
        {
            ICharacteristic characteristic = null;
            if (LeftHi != null && LeftHi.Id == hiDevice.Id)
            {
                _leftCharacteristics.TryGetValue(characteristicsId, out characteristic);
            }
            else if (RightHi != null && RightHi.Id == hiDevice.Id)
            {
                _rightCharacteristics.TryGetValue(characteristicsId, out characteristic);
            }
            return characteristic;
        }
        /// <summary>
        /// The first entry stored for a UUID is kept, so replacing a characteristic requires
        /// ClearCharacteristics first. A device matching neither side is ignored.
        /// </summary>
        public void SetCharacteristic(IDevice hiDevice, string characteristicsId, ICharacteristic characteristic)
        {
            if (LeftHi != null && LeftHi.Id == hiDevice.Id)
            {
                if (!_leftCharacteristics.ContainsKey(characteristicsId))
                {
                    _leftCharacteristics.Add(characteristicsId, characteristic);
                }
            }
            else if (RightHi != null && RightHi.Id == hiDevice.Id)
            {
                if (!_rightCharacteristics.ContainsKey(characteristicsId))
                {
                    _rightCharacteristics.Add(characteristicsId, characteristic);
                }
            }
        }
        public void ClearCharacteristics()
        {
            _leftCharacteristics.Clear();
            _rightCharacteristics.Clear();
        }
    }
}
