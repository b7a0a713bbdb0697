/*
 * Holds the mutable firmware version string and two service identifiers; Services.TaltalinHi picks
 * between them by version prefix.
 */
namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    public static class HiInformation
    {
        public static string FirmwareVersion = "5.0";

        public static string TaltalinHiServiceV5 = "8B821572-0F0C-40BB-B422-3770FA72A864";

        public static string TaltalinHiServiceV6 = "C8F7D5AD-21B2-45B8-87F8-BD49A13EFF49";
    }
}
