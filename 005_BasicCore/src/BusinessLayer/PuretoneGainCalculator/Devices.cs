/*
 * Lists and recognises the devices and headphones that have gain data. SupportedDevices holds
 * underscore-separated key strings as static fields. Each instance builds display arrays from
 * those keys, with underscores turned into spaces, grouped as Android phones, Android tablets, iOS
 * phones, iOS tablets and headphones. The list methods hand these names out with "Other" appended,
 * and the IsSupported methods check a name against the arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.PuretoneGainCalculator
{
    /// <summary>
    /// Holds four maximum dB values per platform, and every one of them is 90.
    /// </summary>
    public static class PuretoneFreqMaxDbValues
    {
        public static readonly int[] AndroidValues = {90, 90, 90, 90 };
        public static readonly int[] IosValues = { 90, 90, 90, 90 };
    }

    public class SupportedDevices
    {
        /// <summary>
        /// Key form of each name. The device keys use underscores and are the dictionary keys in
        /// TransmissionCurveRepository; the two headphone keys already contain spaces.
        /// </summary>
        public static readonly string SamsungGalaxyS4 = "Samsung_Galaxy_S4";
        public static readonly string SamsungGalaxyS5 = "Samsung_Galaxy_S5";
        public static readonly string SamsungGalaxyS6 = "Samsung_Galaxy_S6";
        public static readonly string SamsungGalaxyS7 = "Samsung_Galaxy_S7";
        public static readonly string SamsungGalaxyS8 = "Samsung_Galaxy_S8";
        public static readonly string SamsungGalaxyTabA = "Samsung_Galaxy_Tab_A";
        public static readonly string Medtronic = "Medtronic";
        public static readonly string IPhone5 = "iPhone_5";
        public static readonly string IPhone6 = "iPhone_6";
        public static readonly string IPhone6S = "iPhone_6s";
        public static readonly string IPhone7 = "iPhone_7";
        public static readonly string IPhone7Plus = "iPhone_7_Plus";
        public static readonly string IPadAir2 = "iPad_Air_2";
        public static readonly string IPadPro = "iPad_Pro";
        public static readonly string IPadMini4 = "iPad_Mini_4";
        public static readonly string IPad2017 = "iPad_2017";
        public static readonly string HSennheiser = "Sennheiser HD201";
        public static readonly string HVirFirth = "Vic Firth Stereo Isolation";
        public static readonly string Other = "Other";

        /// <summary>
        /// Display forms, e.g. "Samsung_Galaxy_S4" becomes "Samsung Galaxy S4". Static fields are
        /// initialised before any instance exists, so these initialisers always see the key values.
        /// </summary>
        private readonly string[] _androidPhones =
        {
            SamsungGalaxyS4.Replace("_", " "),
            SamsungGalaxyS5.Replace("_", " "),
            SamsungGalaxyS6.Replace("_", " "),
            SamsungGalaxyS7.Replace("_", " "),
            SamsungGalaxyS8.Replace("_", " "),
            Medtronic.Replace("_", " ")
        };

        private readonly string[] _androidTab =
        {
            SamsungGalaxyTabA.Replace("_", " ")
        };

        private readonly string[] _headphones = { HSennheiser, HVirFirth };

        private readonly string[] _iosPhones =
        {   IPhone5.Replace("_", " "),
            IPhone6.Replace("_", " "),
            IPhone6S.Replace("_", " "),
            IPhone7.Replace("_", " "),
            IPhone7Plus.Replace("_", " ")
        };

        private readonly string[] _iosTabs =
        {   IPadAir2.Replace("_", " "),
            IPadPro.Replace("_", " "),
            IPadMini4.Replace("_", " "),
            IPad2017.Replace("_", " ")
        };

        public SupportedDevices()
        {
            
        }

        /// <summary>
        /// Builds a new list on each call. Any platform other than Ios takes the Android branch,
        /// and "Other" always comes last: Ios with isPhone false gives the four iPad names plus
        /// "Other", five entries in all.
        /// </summary>
        public List<string> DevicesList(EnumPlatform platform, bool isPhone)
        {
            List<string> list;

            if (platform == EnumPlatform.Ios)
                list = isPhone ? new List<string>(_iosPhones) : new List<string>(_iosTabs);
            else
                list = isPhone ? new List<string>(_androidPhones) : new List<string>(_androidTab);
            list.Add(Other);
            return list;
        }

        public bool IsSupportedDevice(string key)
        {
            // Turning underscores into spaces lets both key and display forms match,
            // case-insensitively. A null key throws here, and "Other" or a headphone name returns
            // false.
            var deviceKey = key.Replace("_", " ");
            return _androidPhones.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
                   _androidTab.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
                   _iosPhones.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
                   _iosTabs.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase));
        }

        public bool IsSupportedHeadphone(string headphoneKey)
        {
            // There is no underscore conversion here, and a null key matches nothing, so it
            // returns false.
            return _headphones.Any(x => x.Equals(headphoneKey, StringComparison.CurrentCultureIgnoreCase));
        }

        public List<string> HeadphoneList()
        {
            // Copies the two headphone names and adds "Other" as the third entry.
            return new List<string>(_headphones) {Other};
        }
    }
}
