using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A sound profile (IG65 cluster) of a hearing instrument (table Cluster, one row per HIName, ClusterNumber and CouplingType).
    /// </summary>
    public class Cluster : MobileFitting.Core.BusinessLayer.DataStructures.HiData.Cluster
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Guid { get; set; }
    }
}
