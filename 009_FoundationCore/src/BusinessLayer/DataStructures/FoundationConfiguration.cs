/*
 * Maps each Foundation setting to a column of a single SQLite row, which
 * FoundationConfigurationManager reads and writes whole. The property initializers are the values
 * a new row gets when the table is empty.
 */
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;
using SQLite;

namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The one row of Foundation settings kept in the app database.
    /// </summary>
    public class FoundationConfiguration
    {
        /// <summary>
        /// Stays 0 unless set, since no AutoIncrement is declared. The manager updates the row by
        /// this key.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public EnumBrand AppBrand { get; set; }

        public EnumAppMode AppMode { get; set; }

        /// <summary>
        /// A new row starts with no paired side (None, 3), not Left, which is the enum's 0.
        /// </summary>
        public EnumEarSide PairedHiSide { get; set; } = EnumEarSide.None;

        public EnumLanguage Language { get; set; }

        public bool IsLanguageInitialized { get; set; }

        public EnumVersionCheckStatus VersionCheckStatus { get; set; }

        public string MessageTitle { get; set; }

        public string MessageText { get; set; }

        public string RfAddressLeft { get; set; }

        public string RfAddressRight { get; set; }

        /// <summary>
        /// 254 is the address of a side not paired acoustically yet.
        /// </summary>
        public byte AcousticAddressLeft { get; set; } = 254;

        /// <summary>
        /// Starts at 254, unpaired, like the left side.
        /// </summary>
        public byte AcousticAddressRight { get; set; } = 254;

        public int CurrentProgram { get; set; }

        public bool IsBinuaralPairing { get; set; }

        public bool IsAcousticPairingDone { get; set; }

        public bool IsRfPairingDone { get; set; }

        public bool IsHiInRfState { get; set; }

        public bool IsFitBitZoneEnabled { get; set; }

        public bool IsAadEnabled { get; set; }

        public bool IsMicMuted { get; set; }

        public bool IsReceiverMuted { get; set; }

        /// <summary>
        /// A new row gets 0; nothing here sets another default.
        /// </summary>
        public int LowBatteryInterval { get; set; }
    }
}
