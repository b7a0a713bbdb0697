/*
 * Maps device and headphone names to the JSON strings that GainCalculator deserialises: A and B
 * constants per frequency for devices, and offsets per frequency for headphones. The constructor
 * fills two dictionaries once, keyed by the SupportedDevices key strings. Several devices share
 * one string; for example, the three older iPhones all use IosPhones. Neither lookup returns null
 * or empty, because a null, empty or unknown name falls back to DeviceOther or HeadPhoneOther.
 */
using System.Collections.Generic;

namespace Basic.Core.BusinessLayer.PuretoneGainCalculator
{
    public class TransmissionCurveRepository
    {
        /// <summary>
        /// Curve JSON holds one object per frequency name with numeric A and B, lining up with the
        /// Curves and Constants classes.
        /// </summary>
        private readonly string AndroidPhones =
            "{\"Freq500Hz\": {\"A\":12.159, \"B\":8.6223}," +
            "\"Freq1KHz\": {\"A\":14.807, \"B\":8.6784}, " +
            "\"Freq2KHz\": {\"A\":18.357, \"B\":8.6999}, " +
            "\"Freq4KHz\": {\"A\":19.677, \"B\":8.7018}}";

        private readonly string AndroidTabs =
            "{\"Freq500Hz\": {\"A\":13.468, \"B\":8.6752}," +
            "\"Freq1KHz\": {\"A\":18.37, \"B\":8.7229}, " +
            "\"Freq2KHz\": {\"A\":22.779, \"B\":8.7433}, " +
            "\"Freq4KHz\": {\"A\":19.632, \"B\":8.7243}}";

        /// <summary>
        /// Fallback curve for unknown devices; its numbers are the same as AndroidPhones.
        /// </summary>
        private readonly string DeviceOther =
            "{\"Freq500Hz\": {\"A\":12.159, \"B\":8.6223}," +
            "\"Freq1KHz\": {\"A\":14.807, \"B\":8.6784}, " +
            "\"Freq2KHz\": {\"A\":18.357, \"B\":8.6999}, " +
            "\"Freq4KHz\": {\"A\":19.677, \"B\":8.7018}}";

        private readonly string GalaxyS7 =
            "{\"Freq500Hz\": {\"A\":15.456, \"B\":8.6719}," +
            "\"Freq1KHz\": {\"A\":17.665, \"B\":8.6987}, " +
            "\"Freq2KHz\": {\"A\":22.626, \"B\":8.7143}, " +
            "\"Freq4KHz\": {\"A\":20.919, \"B\":8.7084}}";

        private readonly IDictionary<string, string> _headphoneOffsetDict = new Dictionary<string, string>();
        /// <summary>
        /// Headphone JSON follows the Offsets shape. These offsets are all zero, so an unknown
        /// headphone leaves the dB value unchanged.
        /// </summary>
        private readonly string HeadPhoneOther = "{\"Freq500Hz\":0, \"Freq1KHz\":0, \"Freq2KHz\":0, \"Freq4KHz\":0}";

        private readonly string HeadPhoneSennheiser =
            "{\"Freq500Hz\":0, \"Freq1KHz\":0, \"Freq2KHz\":0, \"Freq4KHz\":0}";

        private readonly string HeadPhoneVirFirth =
            "{\"Freq500Hz\":0, \"Freq1KHz\":2.5, \"Freq2KHz\":-5.5, \"Freq4KHz\":-8.9}";

        private readonly string IosPhones =
            "{\"Freq500Hz\": {\"A\":12.65, \"B\":8.6582}," +
            "\"Freq1KHz\": {\"A\":15.763, \"B\":8.711}, " +
            "\"Freq2KHz\": {\"A\":19.131, \"B\":8.7211}, " +
            "\"Freq4KHz\": {\"A\":21.042, \"B\":8.7268}}";

        private readonly string IosTabs =
            "{\"Freq500Hz\": {\"A\":20.899, \"B\":8.691}," +
            "\"Freq1KHz\": {\"A\":25.467, \"B\":8.735}, " +
            "\"Freq2KHz\": {\"A\":29.936, \"B\":8.7313}, " +
            "\"Freq4KHz\": {\"A\":26.974, \"B\":8.7326}}";

        private readonly IDictionary<string, string> _transmissionCurveDict = new Dictionary<string, string>();

        private readonly string IPhone7Plus =
            "{\"Freq500Hz\": {\"A\":15.217, \"B\":8.6632}," +
            "\"Freq1KHz\": {\"A\":18.231, \"B\":8.7174}, " +
            "\"Freq2KHz\": {\"A\":23.072, \"B\":8.7309}, " +
            "\"Freq4KHz\": {\"A\":20.496, \"B\":8.7197}}";

        public TransmissionCurveRepository()
        {
            PopulateTransmissionCurveDict();
            PopulateHeadphoneOffsetDict();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each key may appear only once. The Galaxy S8
        /// reuses the GalaxyS7 curve and the iPhone 7 reuses the IPhone7Plus curve. Medtronic and
        /// "Other" have no entry and resolve to DeviceOther.
        /// </summary>
        private void PopulateTransmissionCurveDict()
        {
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS4, AndroidPhones);
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS5, AndroidPhones);
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS6, AndroidPhones);
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS7, GalaxyS7);
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS8, GalaxyS7);
            _transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA, AndroidTabs);

            _transmissionCurveDict.Add(SupportedDevices.IPhone5, IosPhones);
            _transmissionCurveDict.Add(SupportedDevices.IPhone6, IosPhones);
            _transmissionCurveDict.Add(SupportedDevices.IPhone6S, IosPhones);
            _transmissionCurveDict.Add(SupportedDevices.IPhone7, IPhone7Plus);
            _transmissionCurveDict.Add(SupportedDevices.IPhone7Plus, IPhone7Plus);
            _transmissionCurveDict.Add(SupportedDevices.IPadAir2, IosTabs);
            _transmissionCurveDict.Add(SupportedDevices.IPadPro, IosTabs);
            _transmissionCurveDict.Add(SupportedDevices.IPadMini4, IosTabs);
            _transmissionCurveDict.Add(SupportedDevices.IPad2017, IosTabs);
        }

        private void PopulateHeadphoneOffsetDict()
        {
            // Only these two headphones have entries, and the Sennheiser offsets are all zero, the
            // same as HeadPhoneOther.
            _headphoneOffsetDict.Add(SupportedDevices.HSennheiser, HeadPhoneSennheiser);
            _headphoneOffsetDict.Add(SupportedDevices.HVirFirth, HeadPhoneVirFirth);
        }

        public string TransmissionCurve(string device)
        {
            if (string.IsNullOrEmpty(device))
                return DeviceOther;
            // Turns display names back into keys, so "Samsung Galaxy S7" finds
            // "Samsung_Galaxy_S7". The lookup is case-sensitive, so any other casing falls back to
            // DeviceOther.
            var deviceKey = device.Replace(" ", "_");
            string result;
            _transmissionCurveDict.TryGetValue(deviceKey, out result);
            return string.IsNullOrEmpty(result) ? DeviceOther : result;
        }

        public string HeadphoneOffset(string headphone)
        {
            if (string.IsNullOrEmpty(headphone))
                return HeadPhoneOther;
            string result;
            // Headphone names are looked up exactly as given: no underscore conversion and
            // case-sensitive.
            _headphoneOffsetDict.TryGetValue(headphone, out result);
            return string.IsNullOrEmpty(result) ? HeadPhoneOther : result;
        }
    }
}
