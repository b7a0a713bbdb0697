using SQLite;

namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// One hearing program of the configuration file with its user settings per ear.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// ProgramID is the SQLite primary key, so there is one row per program id.
        /// </summary>
        [PrimaryKey]
        public int ProgramID { get; set; }

        public int ProgramNameLabel { get; set; }

        /// <summary>
        /// Per-ear values come in Left/Right pairs; ScValue and CrossVcValue are single values.
        /// </summary>
        public int VcValueLeft { get; set; }

        public int VcValueRight { get; set; }

        public int TinnitusValueLeft { get; set; }

        public int TinnitusValueRight { get; set; }

        public int ScValue { get; set; }

        public int CrossVcValue { get; set; }

        public bool CrosEnabledLeft { get; set; }

        public bool CrosEnabledRight { get; set; }
    }
}
