using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A hearing test result imported from the shoebox (table Shoebox, one row per customer).
    /// </summary>
    public class Shoebox : MobileFitting.Core.BusinessLayer.DataStructures.Shoebox.Shoebox
    {
        [PrimaryKey]
        public string ShoeboxId { get; set; }
    }
}
