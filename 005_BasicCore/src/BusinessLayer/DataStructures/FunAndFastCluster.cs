using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A Fun and Fast cell: the cluster for a 500 Hz / 2 kHz range of a hearing instrument (table FunAndFastCluster,
    /// one row per HIName, CellId and CouplingType).
    /// </summary>
    public class FunAndFastCluster : MobileFitting.Core.BusinessLayer.DataStructures.HiData.FunAndFastCluster
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Guid { get; set; }
    }
}
