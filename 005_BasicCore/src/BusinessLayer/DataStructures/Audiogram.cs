using System;
using Basic.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Shoebox;
using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The audiogram of one ear of a customer (table Audiogram, one row per CustomerId and EarSide).
    /// </summary>
    public class Audiogram : MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string CustomerId { get; set; }

        [NotNull]
        public string Guid { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? ModifiedAt { get; set; }

        public EnumStatus Status { get; set; }

        public EnumHearingTestType HearingTestType { get; set; }
    }
}
