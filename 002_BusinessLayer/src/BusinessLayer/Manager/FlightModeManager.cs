using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Plugin.BLE.Abstractions.Contracts;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Switches the hearing instruments' RF off and back on, and keeps IsHiInRfState in step with
    /// the outcome.
    /// </summary>
    public class FlightModeManager
    {
        private readonly IBlePairingManager _blePairingManager;

        private readonly IFoundationConfigurationManager _foundationConfigurationManager;

        private readonly IDeviceInformationManager _deviceInformationManager;

        private readonly PairedHis _pairedHis;

        private readonly IBleDeviceAccess _bleDeviceAccess;

        public FlightModeManager(IFoundationConfigurationManager foundationConfigManager, IBlePairingManager blePairingManager, IDeviceInformationManager devInfoManager, 
                                 IBleDeviceAccess deviceAccess, PairedHis pairedHis)
        {
            _foundationConfigurationManager = foundationConfigManager;
            _blePairingManager = blePairingManager;
            _bleDeviceAccess = deviceAccess;
            _deviceInformationManager = devInfoManager;
            _pairedHis = pairedHis;
        }

        public void ActivateFlightMode()
        {
            //the new rf_off command should only be used with the the new firmware so that 
            //legacy application keeps working with the old firmware
            //in order to identify the firmware starting with "5." is used as principal firmware
            if(_deviceInformationManager.FirmwareRevision.StartsWith("5."))
            {
                _bleDeviceAccess.SendRfOpModeCommand(set: 0x00);
            } else
            {
                _bleDeviceAccess.SendRfOffCommand();
            }
            // The flag is cleared right after the command is sent, without waiting for any reply.
            _foundationConfigurationManager.IsHiInRfState = false;
        }

        /// <summary>
        /// The flag is written while AppMode reads Operating, and the previous mode is restored
        /// afterwards, so callers see AppMode unchanged.
        /// </summary>
        private void SetHiRfStateFlag(bool state)
        {
            var initialMode = _foundationConfigurationManager.AppMode;
            _foundationConfigurationManager.AppMode = EnumAppMode.Operating;
            _foundationConfigurationManager.IsHiInRfState = state;
            _foundationConfigurationManager.AppMode = initialMode;
        }

        public async Task<EnumBlePairingStatus> DeactivateFlightMode()
        {
            // The counter is incremented before the loop condition is checked, and the loop
            // continues only while it is at most 1. This gives at most two attempts.
            var numberOfAttempts = 0;
            //status to avoid the last attempt to reset the flag if failed properly
            var pairingStatus = EnumBlePairingStatus.PairingFailed;
            do
            {
                //we only allow the app to pair with the correct devices
                //and not to fake this by a simple AppMode swich
                SetHiRfStateFlag(true);
                //the user should have activated the flight mode using the dedicated app field
                //code has already taken care if Tinnitus was activated previously
                //therefore, we can safely pass 0x03
                _bleDeviceAccess.SendRfOpModeCommand(set: 0x01, mode: EnumAppMode.BtOnly);
                numberOfAttempts++;
                //we shall give the devices enough time to get back from flight mode on their own
                if(EnumPlatform.Android == _foundationConfigurationManager.AppPlatform) {
                    // The wait is per attempt: 20 s on Android and 10 s elsewhere. Two failed
                    // attempts on Android therefore take over 40 s, plus the pairing time.
                    await Task.Delay(20000).ConfigureAwait(false);
                } else {
                    await Task.Delay(10000).ConfigureAwait(false);
                }
                // If the app is already back in Operating mode after the wait, the attempt counts
                // as success without pairing.
                if(EnumAppMode.Operating == _foundationConfigurationManager.AppMode)
                {
                    pairingStatus = EnumBlePairingStatus.PairingSuccess;
                } 
                else if (null != _pairedHis.RightHi || null != _pairedHis.LeftHi)
                {
                    // One side may be null when only one instrument is paired. The list then holds
                    // a null entry.
                    pairingStatus = await _blePairingManager.Pair(new List<IDevice> { _pairedHis.LeftHi, _pairedHis.RightHi });
                } 
                else
                {
                    pairingStatus = await _blePairingManager.Pair();
                }
                //if the HI needs to be firmware updated, we proceed and provide the error first
                //if the HI has been found, we proceed
            } while (numberOfAttempts <= 1 
                     && (pairingStatus != EnumBlePairingStatus.PairingSuccess 
                     && pairingStatus != EnumBlePairingStatus.FirmwareValidationFailed));

            //only in case of success we set the flag
            if(pairingStatus == EnumBlePairingStatus.PairingSuccess)
            {
                _foundationConfigurationManager.IsHiInRfState = true;
                return pairingStatus;
            }
            //if we have not be able to find the Hi we reset the flag
            SetHiRfStateFlag(false);
            //we shall not raise an error in case of normal failure if the pairing was OK
            return pairingStatus == EnumBlePairingStatus.HiDiscoveyFailed? EnumBlePairingStatus.FlightModeOn:  pairingStatus;
        }
    }
}
