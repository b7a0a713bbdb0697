using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.PuretoneGainCalculator
{
    /// <summary>
    /// Input to GainCalculator.Gain: the requested level in dB and one of four tone frequencies.
    /// </summary>
    public class TransmissionInfo
    {
        public double DbValue { get; set; }
        public EnumFrequency Frequency { get; set; }
    }
}
