/*
 * XML-serializable hearing instrument record that adds two cluster lists and four per-frequency
 * values to the base HiData fields.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    [XmlRoot(ElementName = "HIData")]
    public class HiDataDto : HiData
    {
        /// <summary>
        /// Both lists start empty, so a new record reads as having no clusters rather than null;
        /// the setters accept whatever value is assigned.
        /// </summary>
        private List<Cluster> _clusters = new List<Cluster>();

        private List<FunAndFastCluster> _ffClusters = new List<FunAndFastCluster>();

        /// <summary>
        /// Each repeated IG65Cluster element maps to one entry in Clusters.
        /// </summary>
        [XmlElement(ElementName = "IG65Cluster")]
        public List<Cluster> Clusters
        {
            get { return _clusters; }
            set { _clusters = value; }
        }

        [XmlElement(ElementName = "IGFunAndFastCluster")]
        public List<FunAndFastCluster> FFClusters
        {
            get { return _ffClusters; }
            set { _ffClusters = value; }
        }

        public Frequency V500Hz { get; set; }

        public Frequency V1Khz { get; set; }

        public Frequency V2Khz { get; set; }

        public Frequency V4Khz { get; set; }
    }
}
