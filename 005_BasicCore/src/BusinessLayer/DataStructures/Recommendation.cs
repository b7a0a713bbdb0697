using System;
using Basic.Core.BusinessLayer.Configuration;
using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The recommended hearing instrument of one ear of a customer (table Recommendation, one row per CustomerId and EarSide).
    /// </summary>
    public class Recommendation : MobileFitting.Core.BusinessLayer.DataStructures.Recommendation.Recommendation
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string CustomerId { get; set; }

        [NotNull]
        public string Guid { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? ModifiedAt { get; set; }

        public EnumStatus Status { get; set; }

        public string DocumentId { get; set; }
    }
}
