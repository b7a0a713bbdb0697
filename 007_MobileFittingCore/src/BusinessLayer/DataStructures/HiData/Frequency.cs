/*
 * Holds per-frequency fitting numbers: two fitting-calculation floats, OlgStat, and two min/max
 * fit-range pairs, the second pair suffixed Ui. HIName, CouplingType and Freq carry XmlIgnore, so
 * XmlSerializer writes and reads only the numeric properties.
 */
namespace MobileFitting.Core.BusinessLayer.DataStructures.HiData
{
    #region

    using System.Xml.Serialization;

    #endregion

    public class Frequency
    {
        #region Public properties

        [XmlIgnore]
        public string HIName { get; set; }

        [XmlIgnore]
        public string CouplingType { get; set; }

        [XmlIgnore]
        public string Freq { get; set; }

        public float FittingCalcMulti65 { get; set; }

        public float FittingCalcAdd65 { get; set; }

        public float OlgStat { get; set; }

        public int FitRangeMin { get; set; }

        public int FitRangeMax { get; set; }

        public int FitRangeMinUi { get; set; }

        public int FitRangeMaxUi { get; set; }

        #endregion
    }
}
