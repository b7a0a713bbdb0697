using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// The Foundation settings; kept in the app database, so they last between runs.
    /// </summary>
    public interface IFoundationConfigurationManager
    {
        EnumBrand AppBrand { get; set; }

        EnumApplication AppName { get; }

        EnumPlatform AppPlatform { get; }

        EnumAppMode AppMode { get; set; }

        EnumEarSide PairedHiSide { get; set; }

        EnumLanguage Language { get; set; }

        bool IsLanguageInitialized { get; set; }

        EnumVersionCheckStatus VersionCheckStatus { get; set; }

        /// <summary>
        /// Title of the message of the server back-end check.
        /// </summary>
        string MessageTitle { get; set; }

        /// <summary>
        /// Text of the message of the server back-end check.
        /// </summary>
        string MessageText { get; set; }

        string RfAddressLeft { get; set; }

        string RfAddressRight { get; set; }

        byte AcousticAddressLeft { get; set; }

        byte AcousticAddressRight { get; set; }

        int CurrentProgram { get; set; }

        bool IsBinuaralPairing { get; set; }

        bool IsAcousticPairingDone { get; set; }

        bool IsRfPairingDone { get; set; }

        bool IsHiInRfState { get; set; }

        bool ActualHiRfState { get; }

        bool IsFitBitZoneEnabled { get; }

        bool IsAadEnabled { get; }

        bool IsMicMuted { get; set; }

        bool IsReceiverMuted { get; set; }

        int LowBatteryInterval { get; set; }

        /// <summary>
        /// Drops the settings read so far; the next read takes them from the (re)connected database.
        /// </summary>
        void Reset();
    }
}
