using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A hearing instrument of the HI catalogue (table HiData, one row per Brand, HIName and CouplingType).
    /// </summary>
    public class HiData : MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Guid { get; set; }
    }
}
