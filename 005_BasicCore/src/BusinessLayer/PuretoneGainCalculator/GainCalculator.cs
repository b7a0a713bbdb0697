/*
 * Turns a dB value at one of four frequencies into a gain for the configured device and headphone.
 * Gain reads both names from the configuration manager and gets a JSON string for each from
 * TransmissionCurveRepository. It deserialises them into Curves, with an A and B pair per
 * frequency, and Offsets, with one dB offset per frequency. The frequency picks one pair and one
 * offset, and the gain is an exponential of the adjusted dB value. A return of -1 means no result
 * could be computed.
 */
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Newtonsoft.Json;
using System;

namespace Basic.Core.BusinessLayer.PuretoneGainCalculator
{
    public class GainCalculator
    {
        private const string LogTag = "GainCalculator";
        private readonly IConfigurationManager _configurationManager;
        private readonly ILogger _logger;
        private readonly TransmissionCurveRepository _transmissionCurveRepository;

        public GainCalculator(
            IConfigurationManager configurationManager, TransmissionCurveRepository transmissionCurveRepository,
            ILogger logger)
        {
            _configurationManager = configurationManager;
            _transmissionCurveRepository = transmissionCurveRepository;
            _logger = logger;
        }

        public double Gain(TransmissionInfo info)
        {
            _logger.Log(LogTag, "Gain Calculator");
            var dbValue = info.DbValue;
            Offsets offsets = null;
            Curves curves = null;
            var device = _configurationManager.GetDeviceName();
            var headphone = _configurationManager.GetHeadphoneName();

            var transmissionCurve = _transmissionCurveRepository.TransmissionCurve(device);
            var headphoneOffset = _transmissionCurveRepository.HeadphoneOffset(headphone);

            // A deserialisation exception is swallowed here. It leaves curves or offsets null,
            // which falls through to the -1 return.
            try
            {
                curves = JsonConvert.DeserializeObject<Curves>(transmissionCurve);
                offsets = JsonConvert.DeserializeObject<Offsets>(headphoneOffset);
            }
            catch (Exception)
            {
            }
            if (curves == null || offsets == null)
                return -1;

            // Stays null when the frequency matches none of the four cases or the JSON lacked that
            // frequency's object. A missing offset, by contrast, deserialises as 0.
            Constants constant = null;
            switch (info.Frequency)
            {
                case EnumFrequency.Freq500Hz:
                    constant = curves.Freq500Hz;
                    dbValue += offsets.Freq500Hz;
                    break;
                case EnumFrequency.Freq1KHz:
                    constant = curves.Freq1KHz;
                    dbValue += offsets.Freq1KHz;
                    break;
                case EnumFrequency.Freq2KHz:
                    constant = curves.Freq2KHz;
                    dbValue += offsets.Freq2KHz;
                    break;
                case EnumFrequency.Freq4KHz:
                    constant = curves.Freq4KHz;
                    dbValue += offsets.Freq4KHz;
                    break;
            }
            if (constant == null)
                return -1;

            // Computes 2.718 raised to (dB - A)/B, which is always positive, so -1 cannot be
            // mistaken for a gain. Example: the fallback curve at 500 Hz with zero offset and
            // dbValue 12.159 (equal to A) gives exponent 0 and gain 1. Each further 8.6223 dB
            // multiplies the gain by about 2.718.
            return Math.Pow(2.718, (dbValue - constant.A) / constant.B);
        }

    }

    public class Constants
    {
        public double A { get; set; }
        public double B { get; set; }
    }

    public class Curves
    {
        public Constants Freq500Hz { get; set; }
        public Constants Freq1KHz { get; set; }
        public Constants Freq2KHz { get; set; }
        public Constants Freq4KHz { get; set; }
    }

    public class Offsets
    {
        public double Freq500Hz { get; set; }
        public double Freq1KHz { get; set; }
        public double Freq2KHz { get; set; }
        public double Freq4KHz { get; set; }
    }
}
