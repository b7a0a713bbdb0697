#region

using SQLite;
using System.Xml.Serialization;

#endregion

namespace Basic.Core.BusinessLayer.DBManager
{
    public class GuidBase
    {
        /// <summary>
        /// NotNull makes the SQLite column non-nullable, so Guid must be set before insert.
        /// XmlIgnore keeps it out of XML output.
        /// </summary>
        [NotNull]
        [XmlIgnore]
        public string Guid { get; set; }
    }

    /// <summary>
    /// Adds timestamps to the Guid column; both are excluded from XML serialization.
    /// </summary>
    public class CommonBase : GuidBase
    {
        [XmlIgnore]
        public System.DateTime? CreatedAt { get; set; } // database model needs nullable field, to return int value

        [XmlIgnore]
        public System.DateTime? ModifiedAt { get; set; } // database model needs nullable field, to return int value
    }
}
