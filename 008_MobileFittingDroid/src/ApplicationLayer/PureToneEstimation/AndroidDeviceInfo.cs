/*
 * Maps the running Android device to one of the pure tone estimation supported-device values, or
 * else builds a readable manufacturer-and-model name. GetDeviceType reads Build.Device and
 * Build.Model and tests them against per-family tables in a fixed order, returning the first
 * family that matches. When no table matches, it hands off to GetDeviceName, which combines
 * Build.Manufacturer and Build.Model and uses Capitalize to uppercase word initials. No state is
 * kept between calls, and every table is rebuilt on each call to GetDeviceType.
 */
using System;
using System.Linq;

namespace MobileFitting.Droid.ApplicationLayer.PureToneEstimation
{
    /// <summary>
    /// Get Current device information
    /// </summary>
    public class AndroidDeviceInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AndroidDeviceInfo"/> class.
        /// </summary>
        public AndroidDeviceInfo()
        {

        }

        /// <summary>
        /// Get the device from Device and Model property
        /// </summary>
        /// <returns></returns>
        public string GetDeviceType()
        {
            // Device holds the build's device codename and is only compared exactly against the
            // codename tables.
            var device = Android.OS.Build.Device;
            // Model holds the end-user-visible model name and is compared both exactly and by
            // substring against the model tables.
            var model = Android.OS.Build.Model;

            // Each family has up to three tables: codenames compared with Device, exact model
            // names compared with Model, and model families that match when they appear anywhere
            // inside Model.
            var samsungGalaxyS4 = new[]
            {
                "SC-04E", "ja3g", "ja3gduosctc", "jaltektt", "jaltelgt", "jalteskt", "jflte", "jflteaio", "jflteatt",
                "jfltecan", "jfltecri", "jfltecsp", "jfltelra", "jflterefreshspr", "jfltespr", "jfltetfnatt",
                "jfltetfntmo", "jfltetmo", "jflteusc", "jfltevzw", "jfltevzwpp", "jftdd", "jfvelte", "jfwifi", "jsglte",
                "ks01lte", "ks01ltektt", "ks01ltelgt"
            };
            var samsungGalaxyS4Models = new[]
            {
                "GT-I9500", "GT-I9505", "GT-I9505X", "GT-I9506", "GT-I9507", "GT-I9507V", "GT-I9508", "GT-I9508C",
                "GT-I9508V", "GT-I9515", "GT-I9515L", "SAMSUNG-SGH-I337", "SAMSUNG-SGH-I337Z", "SC-04E", "SCH-I545L",
                "SCH-I545PP", "SCH-R970C", "SCH-R970X", "SGH-I337M", "SGH-M919V", "SGH-S970G", "SHV-E300K", "SHV-E300L",
                "SHV-E300S", "SHV-E330K", "SHV-E330L", "SM-S975L", "SPH-L720T"
            };
            // Family entries are tested with string.Contains, so "GT-I95" matches "GT-I9505" and
            // any longer model carrying that text.
            var samsungGalaxyS4ModelFamilies = new[]
            {
                "GT-I95", "SCH-I545", "SCH-I959", "SCH-R970", "SGH-M919", "SHV-E300", "SHV-E330", "SPH-L720"
            };

            var samsungGalaxyS5 = new[]
            {
                "SC-04F", "SCL23", "k3g", "klte", "klteMetroPCS", "klteacg", "klteaio", "klteatt", "kltecan",
                "klteduoszn", "kltektt", "kltelgt", "kltelra", "klteskt", "kltespr", "kltetfnvzw", "kltetmo", "klteusc",
                "kltevzw", "kwifi", "lentisltektt", "lentisltelgt", "lentislteskt"
            };
            var samsungGalaxyS5Models = new[]
            {
                "SAMSUNG-SM-G900A", "SAMSUNG-SM-G900AZ", "SC-04F", "SCL23", "SM-G9006W", "SM-G9008W", "SM-G9009W",
                "SM-G900F", "SM-G900FQ", "SM-G900H", "SM-G900I", "SM-G900K", "SM-G900L", "SM-G900M", "SM-G900MD",
                "SM-G900P", "SM-G900R4", "SM-G900R6", "SM-G900R7", "SM-G900S", "SM-G900T", "SM-G900T1", "SM-G900T3",
                "SM-G900T4", "SM-G900V", "SM-G900W8", "SM-G900X", "SM-G906K", "SM-G906L", "SM-G906S", "SM-S903VL"
            };
            // Because matching is by substring, "SM-G900" already matches "SAMSUNG-SM-G900A", so
            // the exact entries that share a family are only a second route to the same result.
            var samsungGalaxyS5ModelFamilies = new[]
            {
                "SM-G900", "SM-G906", "SM-S903"
            };

            var samsungGalaxyS6 = new[]
            {
                "SC-05G", "zeroflte", "zeroflteacg", "zeroflteaio", "zeroflteatt", "zerofltebmc", "zerofltechn",
                "zerofltectc", "zerofltektt", "zerofltelgt", "zerofltelra", "zerofltemtr", "zeroflteskt", "zerofltespr",
                "zerofltetfnvzw", "zerofltetmo", "zeroflteusc", "zerofltevzw"
            };
            var samsungGalaxyS6Models = new[]
            {
                "SAMSUNG-SM-G920A", "SAMSUNG-SM-G920AZ", "SC-05G", "SM-G9200", "SM-G9208", "SM-G9209", "SM-G920F",
                "SM-G920I", "SM-G920K", "SM-G920L", "SM-G920P", "SM-G920R4", "SM-G920R6", "SM-G920R7", "SM-G920S",
                "SM-G920T", "SM-G920T1", "SM-G920V", "SM-G920W8", "SM-G920X", "SM-S906L", "SM-S907VL"
            };
            var samsungGalaxyS6ModelFamilies = new[]
            {
                "SM-G920", "SM-S906", "SM-S907"
            };

            var samsungGalaxyS7 = new[]
            {
                "herolte", "heroltebmc", "heroltektt", "heroltelgt", "herolteskt", "heroqlteacg", "heroqlteaio", "heroqlteatt",
                "heroqltecctvzw", "heroqltechn", "heroqltelra", "heroqltemtr", "heroqltespr", "heroqltetfnvzw",
                "heroqltetmo", "heroqlteue", "heroqlteusc", "heroqltevzw"
            };
            var samsungGalaxyS7Models = new[]
            {
                "SAMSUNG-SM-G930A", "SAMSUNG-SM-G930AZ", "SM-G9300", "SM-G9308", "SM-G930F", "SM-G930K", "SM-G930L",
                "SM-G930P", "SM-G930R4", "SM-G930R6", "SM-G930R7", "SM-G930S", "SM-G930T", "SM-G930T1", "SM-G930U",
                "SM-G930V", "SM-G930VC", "SM-G930VL", "SM-G930W8", "SM-G930X"
            };
            var samsungGalaxyS7ModelFamilies = new[]
            {
                "SM-G930"
            };

            var samsungGalaxyTabA = new[]
            {
                "gtexslte", "gtexslteswa", "gtexswifi",
                "gt58lte", "gt58ltechn", "gt58ltetmo", "gt58wifi", "gt58wifichn",
                "gt5note8lte", "gt5note8ltechn", "gt5note8wifi", "gt5note8wifichn",
                "gt510lte", "gt510ltechn", "gt510wifi", "gt510wifichn",
                "gt5note10lte", "gt5note10ltechn", "gt5note10ltehktw", "gt5note10ltektt", "gt5note10ltelgt", "gt5note10lteskt", "gt5note10wifi", "gt5note10wifichn",
                "gt58ltebmc"
            };
            var samsungGalaxyTabAModels = new[]
            {
                "SM-T355Y", "SM-T355C", "SM-T357T", "SM-T350X", "SM-P355M", "SM-P355C", "SM-P355Y", "SM-T555C",
                "SM-T550X", "SM-P555M", "SM-P555C", "SM-P555Y", "SM-P555K", "SM-P555L", "SM-P555S", "SM-T357W"
            };
            var samsungGalaxyTabAModelFamilies = new[]
            {
                "SM-T287", "SM-T280", "SM-T355", "SM-T350", "SM-P355", "SM-P350", "SM-T555", "SM-T550", "SM-P555",
                "SM-P550"
            };

            var samsungGalaxyS8 = new[]
            {
                "dreamlte", "dreamlteskt", "dreamqltecan", "dreamqltechn", "dreamqltesq"
            };
            var samsungGalaxyS8Models = new[]
            {
                "SM-G9500", "SM-G950W", "SM-G950X", "SM-G950XC", "SM-G950XN", "SM-G950XU"
            };
            var samsungGalaxyS8ModelFamilies = new[]
            {
                "SM-G950"
            };

            // TabCN, TabA8 and TabA8CN have no family table, so for them only an exact codename or
            // exact model counts.
            var samsungGalaxyTabCN = new[]
            {
                "gtaxlltechn"
            };
            var samsungGalaxyTabCNModels = new[]
            {
                "SM-T585C"
            };

            var samsungGalaxyTab10 = new[]
            {
                "gtanotexlwifikx", "gtaxllte", "gtaxlltekx", "gtaxlwifi", "gtaxlwifichn", "gtanotexllte"
            };
            var samsungGalaxyTab10Models = new[]
            {
                "SM-P580", "SM-T587"
            };
            // The family "SM-T585" would also match "SM-T585C". TabCN is tested before Tab10, so
            // that model resolves to TabCN, and reordering the checks would change the result.
            var samsungGalaxyTab10ModelFamilies = new[]
            {
                "SM-T585", "SM-T580", "SM-P585", "SM-T285"
            };

            var samsungGalaxyTabA8 = new[]
            {
                "gta2slte", "gta2sltektt", "gta2sltelgt", "gta2slteskt"
            };
            var samsungGalaxyTabA8Models = new[]
            {
                "SM-T385", "SM-T385K", "SM-T385L", "SM-T385S"
            };

            // "SM-T385C" is not in the TabA8 exact list and TabA8 has no family table, so that
            // model falls through the TabA8 check and lands here.
            var samsungGalaxyTabA8CN = new[]
            {
                "gta2sltechn"
            };
            var samsungGalaxyTabA8CNModels = new[]
            {
                "SM-T385C"
            };

            // && binds tighter than ||, so each condition reads (Device non-null and listed) or
            // (Model non-null and an exact or family match), and either side alone is enough. All
            // comparisons are ordinal and case-sensitive, and the first family that matches wins.
            if (device != null && samsungGalaxyS4.Contains(device) || model != null && (samsungGalaxyS4Models.Contains(model) || samsungGalaxyS4ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyS4;

            if (device != null && samsungGalaxyS5.Contains(device) || model != null && (samsungGalaxyS5Models.Contains(model) || samsungGalaxyS5ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyS5;

            if (device != null && samsungGalaxyS6.Contains(device) || model != null && (samsungGalaxyS6Models.Contains(model) || samsungGalaxyS6ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyS6;

            if (device != null && samsungGalaxyS7.Contains(device) || model != null && (samsungGalaxyS7Models.Contains(model) || samsungGalaxyS7ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyS7;

            if (device != null && samsungGalaxyTabA.Contains(device) || model != null && (samsungGalaxyTabAModels.Contains(model) || samsungGalaxyTabAModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyTabA;

            if (device != null && samsungGalaxyS8.Contains(device) || model != null && (samsungGalaxyS8Models.Contains(model) || samsungGalaxyS8ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyS8;

            if (device != null && samsungGalaxyTabCN.Contains(device) || model != null && samsungGalaxyTabCNModels.Contains(model))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyTabCN;

            if (device != null && samsungGalaxyTab10.Contains(device) || model != null && (samsungGalaxyTab10Models.Contains(model) || samsungGalaxyTab10ModelFamilies.Any(model.Contains)))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyTab10;

            if (device != null && samsungGalaxyTabA8.Contains(device) || model != null && samsungGalaxyTabA8Models.Contains(model))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyTabA8;

            if (device != null && samsungGalaxyTabA8CN.Contains(device) || model != null && samsungGalaxyTabA8CNModels.Contains(model))
                return Core.BusinessLayer.PureToneEstimation.SupportedDevices.SamsungGalaxyTabA8CN;

            // Reached only when no family table matches, so the caller then gets a display name
            // rather than a SupportedDevices value.
            return GetDeviceName();
        }

        /// <summary>
        /// Builds a display name, prefixing the manufacturer only when the model does not already
        /// begin with it, so the manufacturer never appears twice.
        /// </summary>
        private string GetDeviceName()
        {
            var manufacturer = Android.OS.Build.Manufacturer;
            var model = Android.OS.Build.Model;
            // StartsWith(string) is case-sensitive, so manufacturer "maker" with model "Maker X1"
            // does not count as a prefix and yields "Maker Maker X1".
            if (model.StartsWith(manufacturer))
            {
                // For example, manufacturer "maker" with model "maker x1" gives "Maker X1".
                model = Capitalize(model);
            }
            else
            {
                // For example, manufacturer "maker" with model "X1" gives "Maker" + " " + "X1" =
                // "Maker X1". Only the manufacturer is capitalized here, and the model is kept
                // exactly as reported.
                model = Capitalize(manufacturer) + " " + model;
            }

            return model;
        }

        /// <summary>
        /// Uppercases the first letter of each whitespace-separated word and copies every other
        /// character unchanged. An empty string returns empty.
        /// </summary>
        private string Capitalize(string str)
        {
            var arr = str.ToCharArray();
            // capNext starts true and is set again by each whitespace character. It is cleared
            // only after a letter has been uppercased, so leading digits or punctuation do not use
            // it up: "3g phone" becomes "3G Phone".
            var capNext = true;

            var buf = new System.Text.StringBuilder();
            foreach (var c in arr)
            {
                if (capNext && char.IsLetter(c))
                {
                    // char.ToUpper without a culture argument uses the current culture's casing
                    // rules.
                    buf.Append(char.ToUpper(c));
                    capNext = false;
                }
                else
                {
                    // Any whitespace character, including tabs, starts a new word. The whitespace
                    // itself is still appended below.
                    if (char.IsWhiteSpace(c))
                    {
                        capNext = true;
                    }
                    // Non-initial letters are appended as-is rather than lowercased, so "hELLO
                    // world" becomes "HELLO World".
                    buf.Append(c);
                }
            }
            return buf.ToString();
        }
    }
}
