using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The sound comfort settings of one ear of a customer (table SoundComfort, one row per CustomerId and EarSide).
    /// </summary>
    public class SoundComfort : CommonBase
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string CustomerId { get; set; }

        public EnumEarSide EarSide { get; set; }

        public EnumStatus Status { get; set; }

        public int Volume { get; set; }

        public int Sound { get; set; }

        public int EqualizerBand1 { get; set; }

        public int EqualizerBand2 { get; set; }

        public int EqualizerBand3 { get; set; }

        public int EqualizerBand4 { get; set; }

        public EnumEqualizerState EqualizerSupportStatus { get; set; }

        public int Speech { get; set; }

        public int OwnVoice { get; set; }
    }
}
