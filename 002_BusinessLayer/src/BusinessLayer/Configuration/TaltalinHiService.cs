using System;

namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Characteristic UUIDs. Some of them are picked at runtime from HiInformation.FirmwareVersion.
    /// </summary>
    public static class TaltalinHiService
    {
        /// <summary>
        /// Ear
        /// </summary>
        public const String Ear = "8B8246C8-0F0C-40BB-B422-3770FA72A864";

        //OBLE Characteristics for BINAURAL FUNCTIONALITY
        /// <summary>
        /// HiId
        /// </summary>
        public const String HiId = "8B82F55D-0F0C-40BB-B422-3770FA72A864";
        /// <summary>
        /// Attempts at establishing a binaural device link, by obtaining the device ID of the hearing instrument on the other side
        /// </summary>
        public const String PartnerHiId = "8B820369-0F0C-40BB-B422-3770FA72A864";
        /// <summary>
        /// Used for ProgrammerCheck, BroadcastCheck, FirmwareCheck, ProductFamilyCheck through which partner HI determines whether it can be paired with transmitting HI
        /// </summary>
        public const String ConfigurationCheck = "8B823656-0F0C-40BB-B422-3770FA72A864";

        /// <summary>
        /// ProgramChange, VolumeChange and ReceiverMute 
        /// </summary>
        public const String BasicControlCommand = "8B8276E8-0F0C-40BB-B422-3770FA72A864";
        /// <summary>
        /// The ObleVolume characteristic posts the OBLE-class: 0x10 (Hi volume) and OBLE-ID: 0x02 (OBLE volume setting).
        /// </summary>
        public const String ObleVolume = "8B820C6D-0F0C-40BB-B422-3770FA72A864";
        /// <summary>
        /// Active program and auto-phone data
        /// </summary>
        public const String ActiveProgramInfoV6 = "C8F7FAC0-21B2-45B8-87F8-BD49A13EFF49";

        public const String ActiveProgramInfoV5 = "8B8225E0-0F0C-40BB-B422-3770FA72A864";

        /// <summary>
        /// Evaluated on every access. Example: "6.2" or "7.0" gives V6, while "5.9" or "16.0" gives
        /// V5, since only the "6." and "7." prefixes are tested.
        /// </summary>
        public static String ActiveProgramInfo
        {
            get
            {
                if (HiInformation.FirmwareVersion.StartsWith("6.") || HiInformation.FirmwareVersion.StartsWith("7."))
                {
                    return ActiveProgramInfoV6;
                }

                return ActiveProgramInfoV5;
            }
        }
        /// <summary>
        /// Advanced control command notify characteristic 
        /// </summary>
        public const String AdvancedControlCommandv60 = "C8F76C2C-21B2-45B8-87F8-BD49A13EFF49";
        /// <summary>
        /// Advanced control command characteristic 
        /// </summary>
        public const String AdvancedControlCommandv61 = "C8F74FFB-21B2-45B8-87F8-BD49A13EFF49";

        /// <summary>
        /// Example: "6.0.3" gives v60, while "6.1" and every 7.x give v61.
        /// </summary>
        public static String AdvancedControlCommand
        {
            get
            {
                if (IsHigherFirwareVersion(HiInformation.FirmwareVersion, 1))
                {
                    return AdvancedControlCommandv61;
                }

                return AdvancedControlCommandv60;
            }
        }
        /// <summary>
        /// Audio Indicator 
        /// </summary>
        public const String AudioIndicator = "C8F7EA2F-21B2-45B8-87F8-BD49A13EFF49";
        /// <summary>
        /// Configuration File 
        /// </summary>
        public const String ConfigurationFile = "C8F76C20-21B2-45B8-87F8-BD49A13EFF49";

        /// <summary>
        /// Fb4HData 
        /// </summary>
        public const String Fb4HData = "C8F73C59-21B2-45B8-87F8-BD49A13EFF49";

        /// <summary>
        /// Major is the text before the first dot, and minor is the text up to the next dot.
        /// Example: "6.12.4" gives major 6 and minor 12. A version with no dot makes Substring
        /// throw, and non-numeric parts make Convert throw.
        /// </summary>
        public static bool IsHigherFirwareVersion(string firmwareVersion, int supportedLowerMinorVersion)
        {
            var indexOfDot = firmwareVersion.IndexOf(".", StringComparison.Ordinal);
            int majorVersion = Convert.ToInt32(firmwareVersion.Substring(0, indexOfDot));
            int minorVersion = Convert.ToInt32(firmwareVersion.Substring(indexOfDot + 1).Split('.')[0]);

            // Any 7.x passes whatever the minor is. Majors other than 6 and 7 always fail.
            if ((majorVersion == 6 && minorVersion >= supportedLowerMinorVersion) || (majorVersion == 7 && minorVersion >= 0))
            {
                return true;
            }

            return false;
        }
    }
}
