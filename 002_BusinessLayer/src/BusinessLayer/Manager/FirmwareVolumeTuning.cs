using Foundation.Core.BusinessLayer.Logger;
using BluetoothLE.Core.BusinessLayer.Utilities;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using Foundation.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.Communication;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Tuning of VC while receiving comamnd for VC is Lower in firmware version is 6.1             
    /// sub version of fw will not have effect on these tuning                   
    /// Master FW &lt; 6.2 uses VC value range from 0 to 16                    
    /// Master FW &gt;= 6.2 uses VC value range from 0 to 15                  
    /// In Case of MFi, app responds with square root value on both platform, to identify hardware implementation             
    /// Android encrypted user profile ALWAYS send value between 0 to velocity volume level[11], and does square root on receiving hi side as per OTA spec  
    /// IOS encrypted user profile ALWAYS send values as per OTA spec, and on receiving hi side, does same spec if hearing instrument is not equal to MFI                        
    /// if hearing instrument is MFI, hi doesnot do any calculation                       
    /// 
    /// This tuning functionality is applicable only for firmware sub version lower than 6.2 and master FW &gt;= 5.x
    /// </summary>
    public class FirmwareVolumeTuning
    {
        /// <summary>
        /// Firmware at or above the threshold (IsHigherFirwareVersion with argument 2) uses a 0 to
        /// 15 volume range with default level 7. Older firmware uses 0 to 16 with default level 8.
        /// </summary>
        private const string LogTag = "FirmwareVolumeTuning";

        public static readonly int MaxVolumeLevelV62 = 15;

        public static readonly int MaxVolumeLevel = 16;

        private readonly IDeviceInformationManager _deviceInformationManager;

        private readonly ILogger _logger;

        private readonly BleUtilities _bleUtilities;

        private const int VolumeAcousticDefaultLevelV62 = 7;

        private const int VolumeAcousticDefaultLevel = 8;

        public FirmwareVolumeTuning(ILogger logger, IDeviceInformationManager deviceInfoManager,
                                    BleUtilities bleUtilities)
        {
            _logger = logger;
            _deviceInformationManager = deviceInfoManager;
            _bleUtilities = bleUtilities;
        }

        /// <summary>
        /// Gets the volume level.
        /// </summary>
        /// <returns>The volume level.</returns>
		/// <param name="currentVcPosition">Current vc position.</param>
        /// <param name="isReceiverMuted">Is Receiver Muted Flag</param>
		public int GetVolumeLevel(int currentVcPosition, bool isReceiverMuted)
        {
            // With no device information manager, the position is returned unchanged and the muted
            // flag is ignored.
            if (_deviceInformationManager != null)
            {
                // Every method here uses this same check with argument 2, so the inversion, the
                // max level and the default level always agree on which range applies.
                if (_bleUtilities.IsHigherFirwareVersion(_deviceInformationManager.FirmwareRevision, 2))
                {

                    // The position is inverted within the 0 to 15 range, for example 3 becomes 12.
                    // On this firmware the muted flag has no effect.
                    currentVcPosition = MaxVolumeLevelV62 - currentVcPosition;
                }
                else if (isReceiverMuted)
                {
                    // On HI-2, for Lower FW < 6.2, when receiver is muted,
                    // hi is expecting VC command with 0 only
                    currentVcPosition = 0;
                }
                else
                {
                    // The position is inverted within the 0 to 16 range, for example 3 becomes 13.
                    currentVcPosition = MaxVolumeLevel - currentVcPosition;
                }
            }
            return currentVcPosition;
        }

        /// <summary>
        /// Gets the max volume level.
        /// </summary>
        /// <returns>The max volume level.</returns>
        public int GetMaxVolumeLevel()
        {
            // With no device information, the 0 to 16 range is assumed.
            int maxVolumeLevel = MaxVolumeLevel;
            if (_deviceInformationManager != null)
            {
                if (_bleUtilities.IsHigherFirwareVersion(_deviceInformationManager.FirmwareRevision, 2))
                {
                    maxVolumeLevel = MaxVolumeLevelV62;
                }
            }
            return maxVolumeLevel;
        }

        /// <summary>
        /// Gets the medial volume level.
        /// </summary>
        /// <returns>The medial volume level.</returns>
        public int GetMedialVolumeLevel()
        {
            // With no device information, the default level 8 of the 0 to 16 range is assumed.
            int mediaVolumeLevel = VolumeAcousticDefaultLevel;
            if (_deviceInformationManager != null)
            {
                if (_bleUtilities.IsHigherFirwareVersion(_deviceInformationManager.FirmwareRevision, 2))
                {
                    mediaVolumeLevel = VolumeAcousticDefaultLevelV62;
                }
            }
            return mediaVolumeLevel;
        }

        /// <summary>
        /// Determines whether application is compatible with connected Hi Ear Firmware
        /// </summary>
        /// <returns><c>true</c> if this instance is Lower version firmware; otherwise, <c>false</c>.</returns>
        public bool IsLowerVersionFirmware()
        {
            // Unlike the other methods, this does not check for a missing device information
            // manager, so one must be supplied.
            return !_bleUtilities.IsHigherFirwareVersion(_deviceInformationManager.FirmwareRevision, 2);
        }
    }
}
