/*
 * Describes the fitting configuration as one SQLite row: the CRCs of both sides, feature flags and
 * a brand code. The program list is kept outside the row. ToString builds a one-line summary of
 * the stored fields plus the number of programs, for logging.
 */
using System.Collections.Generic;
using System.Text;
using SQLite;

namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The fitting configuration read from the hearing instruments (one row in the database: the paired pair's file).
    /// </summary>
    public class ConfigFile
    {
        /// <summary>
        /// ConfigFileManager sets this to 1 before every save, so the stored row always has this
        /// key.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public int CrcLeft { get; set; }

        public int CrcRight { get; set; }

        public bool ArcEnabled { get; set; }

        public bool ArcPairingOverRfDisabled { get; set; }

        public bool NeutralBrandFlag { get; set; }

        public bool BinuaralFitted { get; set; }

        public bool Fb4H { get; set; }

        public bool Aad { get; set; }

        public bool WlsMasterDeviceLeft { get; set; }

        public bool VcDecoupled { get; set; }

        public bool TinnitusDecoupled { get; set; }

        public bool NeleAvailable { get; set; }

        public bool OwnVoiceDetectionTraining { get; set; }

        /// <summary>
        /// Kept as a raw int, not an EnumBrand; nothing here maps one to the other.
        /// </summary>
        public int BrandCode { get; set; }

        /// <summary>
        /// The programs of the file; stored as rows of their own.
        /// </summary>
        [Ignore]
        public List<Program> ProgramList { get; set; } = new List<Program>();

        public override string ToString()
        {
            var text = new StringBuilder();
            // Id is left out of the summary; it starts with the two CRCs.
            text.Append("CrcLeft = " + CrcLeft + ", CrcRight = " + CrcRight);
            text.Append(", ArcEnabled = " + ArcEnabled + ", ArcPairingOverRfDisabled = " + ArcPairingOverRfDisabled);
            text.Append(", NeutralBrandFlag = " + NeutralBrandFlag + ", BinuaralFitted = " + BinuaralFitted);
            text.Append(", Fb4H = " + Fb4H + ", Aad = " + Aad + ", WlsMasterDeviceLeft = " + WlsMasterDeviceLeft);
            text.Append(", VcDecoupled = " + VcDecoupled + ", TinnitusDecoupled = " + TinnitusDecoupled);
            text.Append(", NeleAvailable = " + NeleAvailable + ", OwnVoiceDetectionTraining = " + OwnVoiceDetectionTraining);
            // Only the number of programs is printed, for example "Programs = 3", or 0 when the
            // list is null.
            text.Append(", BrandCode = " + BrandCode + ", Programs = " + (ProgramList == null ? 0 : ProgramList.Count));
            return text.ToString();
        }
    }
}
