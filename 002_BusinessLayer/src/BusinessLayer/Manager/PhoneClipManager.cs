using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.BondedDevices;
using System;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Reports whether a phone clip is among the bonded devices.
    /// </summary>
    public class PhoneClipManager : IPhoneClipManager
    {
        private readonly IBondingService _bondingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BluetoothLE.Core.BusinessLayer.Manager.PhoneClipManager"/> class.
        /// </summary>
        /// <param name="bondingService">Bonding service.</param>
        public PhoneClipManager(IBondingService bondingService)
        {
            _bondingService = bondingService;
        }

        /// <summary>
        /// Determines whether this instance is phone clip available.
        /// </summary>
        /// <returns><c>true</c> if this instance is phone clip available; otherwise, <c>false</c>.</returns>
        public bool IsPhoneClipAvailable()
        {
            // A null device list counts as no phone clip.
            var deviceList = _bondingService.GetAllBondedDevices();
            if (null != deviceList) {
                foreach (var device in deviceList)
                {
                    // DeviceType is compared by its integer value. The first match returns
                    // immediately.
                    if (Convert.ToInt32(device.DeviceType) == (int)Configuration.EnumDeviceType.PhoneClip)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
