/*
 * Holds one cluster's numbers, keyed by ClusterNumber: two integer limits and four float values at
 * 500 Hz, 1 kHz, 2 kHz and 4 kHz. HIName and CouplingType carry XmlIgnore, so XmlSerializer writes
 * and reads only the numeric properties.
 */
namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    #region

    using System.Xml.Serialization;

    #endregion

    public class Cluster
    {
        #region Public properties

        [XmlIgnore]
        public string HIName { get; set; }

        [XmlIgnore]
        public string CouplingType { get; set; }

        public int ClusterNumber { get; set; }

        public int GMax { get; set; }

        public int LoMax { get; set; }

        public float V500Hz { get; set; }

        public float V1Khz { get; set; }

        public float V2Khz { get; set; }

        public float V4Khz { get; set; }

        #endregion
    }
}
