using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The fitting values of a hearing instrument at one frequency (table Frequency, one row per HIName, Freq and CouplingType).
    /// </summary>
    public class Frequency : MobileFitting.Core.BusinessLayer.DataStructures.HiData.Frequency
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Guid { get; set; }
    }
}
