using System;

namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    public static class Services
    {
        /// <summary>
        /// MFi bonding service
        /// </summary>
        public const String TaltalinBonding = "0A23AE62-C4C2-43D1-87B1-E8C83839A063";
        /// <summary>
        /// MFi authentication service
        /// </summary>
        public const String Mfi = "7D74F4BD-C74A-4431-862C-CCE884371592";
        /// <summary>
        /// MFi authentication service
        /// </summary>
        public const String MfiAuthentication = "8341F2B4-C013-4F04-8197-C4CDB42E26DC";
        /// <summary>
        /// Taltalin IO "Framework"
        /// </summary>
        public const String TaltalinTerminalIo = "8B82105D-0F0C-40BB-B422-3770FA72A864";
        /// <summary>
        /// Device information service
        /// </summary>
        public const String DeviceInformation = "0000180A-0000-1000-8000-00805F9B34FB";

        /// <summary>
        /// Batter service
        /// </summary>
        public const String BatteryService = "0000180F-0000-1000-8000-00805F9B34FB";
        /// <summary>
        /// Taltalin programming service
        /// </summary>
        public const String TaltalinProgrammingService = "C8F7A831-21B2-45B8-87F8-BD49A13EFF49";

        /// <summary>
        /// This is a property rather than a constant because its value follows
        /// HiInformation.FirmwareVersion, which can be reassigned at runtime.
        /// </summary>
        public static String TaltalinHi
        {
            get
            {
                // Only versions starting with "6." or "7." get the V6 service, so "10.0" falls
                // back to V5. A null FirmwareVersion throws here.
                if (HiInformation.FirmwareVersion.StartsWith("6.") || HiInformation.FirmwareVersion.StartsWith("7."))
                {
                   return HiInformation.TaltalinHiServiceV6; 
                }

                return HiInformation.TaltalinHiServiceV5;
            }
        }
    }
}
