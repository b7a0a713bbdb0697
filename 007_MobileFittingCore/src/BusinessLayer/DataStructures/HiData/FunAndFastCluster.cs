/*
 * Holds one cell, identified by CellId, with integer min/max bounds at 500 Hz and 2 kHz and an
 * associated Cluster number. HIName and CouplingType carry XmlIgnore and are not written to or
 * read from XML.
 */
namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    #region

    using System.Xml.Serialization;

    #endregion

    public class FunAndFastCluster
    {
        #region Public properties

        [XmlIgnore]
        public string HIName { get; set; }

        [XmlIgnore]
        public string CouplingType { get; set; }

        public int CellId { get; set; }

        public int V500HzMin { get; set; }

        public int V500HzMax { get; set; }

        public int V2KMin { get; set; }

        public int V2KMax { get; set; }

        public int Cluster { get; set; }

        #endregion
    }
}
