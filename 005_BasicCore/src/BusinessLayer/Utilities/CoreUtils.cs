/*
 * Reads the configured device and headphone names, fetches their JSON text from
 * TransmissionCurveRepository, and deserializes it with Json.NET into Curves or Offsets. Any
 * deserialization exception produces null instead. The remaining methods map a hearing-instrument
 * name or brand to brand enums. GetFoundationAppBrand also writes its result back to the
 * foundation configuration.
 */
using System;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using Newtonsoft.Json;
using Foundation.Core.BusinessLayer.Configuration;


namespace Basic.Core.BusinessLayer.Utilities
{
    public class CoreUtils
    {

        private readonly IConfigurationManager _configurationManger;
        private readonly TransmissionCurveRepository _transmissionCurveRepository;
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;

        public CoreUtils(TransmissionCurveRepository transmissionCurveRepository, IConfigurationManager configurationManager, IFoundationConfigurationManager foundationConfigurationManager)
        {
            _transmissionCurveRepository = transmissionCurveRepository;
            _configurationManger = configurationManager;
            _foundationConfigurationManager = foundationConfigurationManager;
        }

        /// <summary>
        /// Returns the transmission curves for the configured device name, or null when
        /// deserialization fails.
        /// </summary>
        public Curves GetCurrentTransmissionCurve()
        {
            string deviceName = _configurationManger.GetDeviceName();
            string transmissionCurveContent = _transmissionCurveRepository.TransmissionCurve(deviceName) ;

            // Stays null if deserialization throws, for example on malformed JSON, so callers must
            // check for null.
            Curves deviceOffsetsCurves = null;
            try
            {
                deviceOffsetsCurves = JsonConvert.DeserializeObject<MobileFitting.Core.BusinessLayer.PureToneEstimation.Curves>(transmissionCurveContent);
            }
            catch (Exception)
            {
            }

            return deviceOffsetsCurves;
        }

        /// <summary>
        /// Returns the offsets for the configured headphone name and, like the curve lookup, yields
        /// null when deserialization fails.
        /// </summary>
        public MobileFitting.Core.BusinessLayer.PureToneEstimation.Offsets GetCurrentHeadphoneOffset()
        {
            string headphoneName = _configurationManger.GetHeadphoneName();
            string headphoneOffset = _transmissionCurveRepository.HeadphoneOffset(headphoneName);

            MobileFitting.Core.BusinessLayer.PureToneEstimation.Offsets deviceOffsetsCurves = null;
            try
            {
                deviceOffsetsCurves = JsonConvert.DeserializeObject<MobileFitting.Core.BusinessLayer.PureToneEstimation.Offsets>(headphoneOffset);
            }
            catch (Exception)
            {
            }

            return deviceOffsetsCurves;
        }

        public EnumHiBrand GetHibrand(string hiName)
        {
            EnumHiBrand hibrand;

            // Contains is case-sensitive, so only names with "Vibe" exactly match; a null hiName
            // throws NullReferenceException.
            if (hiName.Contains("Vibe"))
            {
                hibrand = EnumHiBrand.Vibe;
            }
            else
            {
                hibrand = _configurationManger.GetHiBrand();
            }

            return hibrand;
        }

        public EnumBrand GetFoundationAppBrand(string hiName)
        {
            EnumBrand appBrand;

            // Only a current brand of Siemens or SiemensOutsideUs is rewritten; any other brand is
            // returned unchanged.
            if (_foundationConfigurationManager.AppBrand == EnumBrand.Siemens ||
                _foundationConfigurationManager.AppBrand == EnumBrand.SiemensOutsideUs)
            {
                appBrand = hiName.Contains("Vibe") ? EnumBrand.SiemensOutsideUs : EnumBrand.Siemens;
                // Side effect: the stored AppBrand changes, so "Vibe X" sets SiemensOutsideUs and
                // a later non-Vibe name switches it back to Siemens.
                _foundationConfigurationManager.AppBrand = appBrand;
            }
            else
            {
                appBrand = _foundationConfigurationManager.AppBrand;
            }

            return appBrand;
        }

        public EnumBrand GetBrandForRecommendation(EnumHiBrand brand)
        {
            // Elroto is both the Siemens result and the fallback for any brand not listed in the
            // switch.
            EnumBrand brandRecommendation = EnumBrand.Elroto;
            switch (brand)
            {
                case EnumHiBrand.Siemens:
                    brandRecommendation = EnumBrand.Elroto;
                    break;
                case EnumHiBrand.Bernafon:
                case EnumHiBrand.Widex:
                case EnumHiBrand.Rexton:
                case EnumHiBrand.Prolink:
                    brandRecommendation = EnumBrand.Siemens;
                    break;
                case EnumHiBrand.Vibe:
                    brandRecommendation = EnumBrand.SiemensOutsideUs;
                    break;
            }
            return brandRecommendation;
        }

        /// <summary>
        /// Shares the tick value of DateTime.MinValue but is marked as UTC.
        /// </summary>
        public static readonly DateTime Jan1st0001 = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
