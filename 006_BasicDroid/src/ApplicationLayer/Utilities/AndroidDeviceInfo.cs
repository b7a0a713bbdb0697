/*
 * Maps the running Android device to a SupportedDevices constant by comparing Build.Device and
 * Build.Model against fixed lists, one block per device family. The blocks are tested in order and
 * the first match decides. A device that matches none gets a readable name instead, built by
 * GetDeviceName and formatted by Capitalize.
 */
using System;
using System.Text;
using Android.OS;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;


namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class AndroidDeviceInfo
    {
        /// <summary>
        /// In each block the &amp;&amp; tests bind tighter than ||, so a block matches if either
        /// its codename test or its model test passes. Equals needs an exact, case-sensitive match.
        /// Contains matches the text anywhere in the model, which also covers unlisted variants.
        /// Because order decides, a model matching two blocks gets the earlier family.
        /// </summary>
        public string GetDeviceType()
        {
            // Both values are null-checked before use in every block, so a missing codename or
            // model only skips that half of the test.
            var device = Build.Device;
            var model = Build.Model;

            //SamsungGalaxyS4
            if (device != null && (device.Equals("SC-04E") || device.Equals("ja3g") || device.Equals("ja3gduosctc")
                || device.Equals("jaltektt") || device.Equals("jaltelgt") || device.Equals("jalteskt")
                || device.Equals("jflte") || device.Equals("jflteaio") || device.Equals("jflteatt")
                || device.Equals("jfltecan") || device.Equals("jfltecri") || device.Equals("jfltecsp")
                || device.Equals("jfltelra") || device.Equals("jflterefreshspr") || device.Equals("jfltespr")
                || device.Equals("jfltetfnatt") || device.Equals("jfltetfntmo") || device.Equals("jfltetmo")
                || device.Equals("jflteusc") || device.Equals("jfltevzw") || device.Equals("jfltevzwpp")
                || device.Equals("jftdd") || device.Equals("jfvelte") || device.Equals("jfwifi")
                || device.Equals("jsglte") || device.Equals("ks01lte") || device.Equals("ks01ltektt")
                || device.Equals("ks01ltelgt")) || model != null && (model.Equals("GT-I9500") || model.Equals("GT-I9505")
                || model.Equals("GT-I9505X") || model.Equals("GT-I9506") || model.Equals("GT-I9507")
                || model.Equals("GT-I9507V") || model.Equals("GT-I9508") || model.Equals("GT-I9508C")
                || model.Equals("GT-I9508V") || model.Equals("GT-I9515") || model.Equals("GT-I9515L") || model.Contains("GT-I95")
                || model.Equals("SAMSUNG-SGH-I337") || model.Equals("SAMSUNG-SGH-I337Z")
                || model.Equals("SC-04E") || model.Contains("SCH-I545") || model.Equals("SCH-I545L") || model.Equals("SCH-I545PP") || model.Contains("SCH-I959")
                || model.Contains("SCH-R970") || model.Equals("SCH-R970C") || model.Equals("SCH-R970X") || model.Equals("SGH-I337M")
                || model.Contains("SGH-M919") || model.Equals("SGH-M919V") || model.Equals("SGH-S970G")
                || model.Equals("SHV-E300K") || model.Equals("SHV-E300L") || model.Equals("SHV-E300S")
                || model.Contains("SHV-E300") || model.Equals("SHV-E330K") || model.Equals("SHV-E330L")
                || model.Contains("SHV-E330") || model.Equals("SM-S975L") || model.Contains("SPH-L720") || model.Equals("SPH-L720T")))
            {
                // Example: model "GT-I9515L" matches its own Equals entry and Contains("GT-I95")
                // as well, so either test alone reaches here.
                return SupportedDevices.SamsungGalaxyS4;
            }

            //SamsungGalaxyS5
            if (device!=null && (device.Equals("SC-04F") || device.Equals("SCL23")
                || device.Equals("k3g") || device.Equals("klte") || device.Equals("klteMetroPCS")
                || device.Equals("klteacg") || device.Equals("klteaio") || device.Equals("klteatt")
                || device.Equals("kltecan") || device.Equals("klteduoszn") || device.Equals("kltektt")
                || device.Equals("kltelgt") || device.Equals("kltelra") || device.Equals("klteskt")
                || device.Equals("kltespr") || device.Equals("kltetfnvzw") || device.Equals("kltetmo")
                || device.Equals("klteusc") || device.Equals("kltevzw") || device.Equals("kwifi")
                || device.Equals("lentisltektt") || device.Equals("lentisltelgt") || device.Equals("lentislteskt")) || model != null
                    && (model.Equals("SAMSUNG-SM-G900A") || model.Equals("SAMSUNG-SM-G900AZ") || model.Equals("SC-04F") || model.Equals("SCL23") || model.Equals("SM-G9006W")
                || model.Equals("SM-G9008W") || model.Equals("SM-G9009W") || model.Equals("SM-G900F") || model.Equals("SM-G900FQ")
                || model.Equals("SM-G900H") || model.Equals("SM-G900I") || model.Equals("SM-G900K") || model.Equals("SM-G900L")
                || model.Equals("SM-G900M") || model.Equals("SM-G900MD") || model.Equals("SM-G900P") || model.Equals("SM-G900R4")
                || model.Equals("SM-G900R6") || model.Equals("SM-G900R7") || model.Equals("SM-G900S") || model.Equals("SM-G900T")
                || model.Equals("SM-G900T1") || model.Equals("SM-G900T3") || model.Equals("SM-G900T4") || model.Equals("SM-G900V")
                || model.Equals("SM-G900W8") || model.Equals("SM-G900X") || model.Contains("SM-G900") || model.Equals("SM-G906K")
                || model.Equals("SM-G906L") || model.Equals("SM-G906S") || model.Contains("SM-G906") || model.Equals("SM-S903VL") || model.Contains("SM-S903")))
            {
                // Example: an unlisted model "SM-G900FD" fails every Equals entry but contains
                // "SM-G900", so it is reported as a Galaxy S5.
                return SupportedDevices.SamsungGalaxyS5;
            }

            //SamsungGalaxyS6
            if (device!=null && (device.Equals("SC-05G") || device.Equals("zeroflte") || device.Equals("zeroflteacg")
                || device.Equals("zeroflteaio") || device.Equals("zeroflteatt") || device.Equals("zerofltebmc")
                || device.Equals("zerofltechn") || device.Equals("zerofltectc") || device.Equals("zerofltektt")
                || device.Equals("zerofltelgt") || device.Equals("zerofltelra") || device.Equals("zerofltemtr")
                || device.Equals("zeroflteskt") || device.Equals("zerofltespr") || device.Equals("zerofltetfnvzw")
                || device.Equals("zerofltetmo") || device.Equals("zeroflteusc") || device.Equals("zerofltevzw")) || model != null
                    && (model.Equals("SAMSUNG-SM-G920A") || model.Equals("SAMSUNG-SM-G920AZ") || model.Equals("SC-05G") || model.Equals("SM-G9200") || model.Equals("SM-G9208")
                || model.Equals("SM-G9209") || model.Equals("SM-G920F") || model.Equals("SM-G920I") || model.Equals("SM-G920K")
                || model.Equals("SM-G920L") || model.Equals("SM-G920P") || model.Equals("SM-G920R4") || model.Equals("SM-G920R6")
                || model.Equals("SM-G920R7") || model.Equals("SM-G920S") || model.Equals("SM-G920T") || model.Equals("SM-G920T1")
                || model.Equals("SM-G920V") || model.Equals("SM-G920W8") || model.Equals("SM-G920X") || model.Contains("SM-G920")
                || model.Equals("SM-S906L") || model.Contains("SM-S906") || model.Equals("SM-S907VL") || model.Contains("SM-S907")))
            {
                // Example: device "zeroflte" matches the codename list directly, whatever
                // Build.Model holds.
                return SupportedDevices.SamsungGalaxyS6;
            }

            //SamsungGalaxyS7
            if (device!=null && (device.Equals("herolte") || device.Equals("heroltebmc") || device.Equals("heroltektt") || device.Equals("heroltelgt")
                || device.Equals("herolteskt") || device.Equals("heroqlteacg") || device.Equals("heroqlteaio")
                || device.Equals("heroqlteatt") || device.Equals("heroqltecctvzw") || device.Equals("heroqltechn")
                || device.Equals("heroqltelra") || device.Equals("heroqltemtr") || device.Equals("heroqltespr")
                || device.Equals("heroqltetfnvzw") || device.Equals("heroqltetmo") || device.Equals("heroqlteue")
                || device.Equals("heroqlteusc") || device.Equals("heroqltevzw")) || model != null
                    && (model.Equals("SAMSUNG-SM-G930A") || model.Equals("SAMSUNG-SM-G930AZ") || model.Equals("SM-G9300")
                || model.Equals("SM-G9308") || model.Equals("SM-G930F") || model.Equals("SM-G930K")
                || model.Equals("SM-G930L") || model.Equals("SM-G930P") || model.Equals("SM-G930R4")
                || model.Equals("SM-G930R6") || model.Equals("SM-G930R7") || model.Equals("SM-G930S") || model.Equals("SM-G930T")
                || model.Equals("SM-G930T1") || model.Equals("SM-G930U") || model.Equals("SM-G930V") || model.Equals("SM-G930VC")
                || model.Equals("SM-G930VL") || model.Equals("SM-G930W8") || model.Equals("SM-G930X") || model.Contains("SM-G930") ))
            {
                // Example: device "herolte" fails the S4, S5 and S6 codename lists and matches
                // here. A model such as "SM-G930FD" would also reach here through
                // Contains("SM-G930").
                return SupportedDevices.SamsungGalaxyS7;
            }

            //SamsungGalaxyTabA
            if (device != null && (device.Equals("gtanotexlwifikx") || device.Equals("gtaxllte") || device.Equals("gtaxlltechn")
                || device.Equals("gtaxlltekx") || device.Equals("gtaxlwifi") || device.Equals("gtanotexllte")
                || device.Equals("gtexslte") || device.Equals("gtexslteswa") || device.Equals("gtexswifi")
                || device.Equals("gt58lte") || device.Equals("gt58ltechn") || device.Equals("gt58ltetmo") || device.Equals("gt58wifi")
                || device.Equals("gt58wifichn") || device.Equals("gt5note8lte") || device.Equals("gt5note8ltechn")
                || device.Equals("gt5note8wifi") || device.Equals("gt5note8wifichn") || device.Equals("gt510lte")
                || device.Equals("gt510ltechn") || device.Equals("gt510wifi") || device.Equals("gt510wifichn")
                || device.Equals("gt5note10lte") || device.Equals("gt5note10ltechn") || device.Equals("gt5note10ltehktw")
                || device.Equals("gt5note10ltektt") || device.Equals("gt5note10ltelgt") || device.Equals("gt5note10lteskt")
                || device.Equals("gt5note10wifi") || device.Equals("gt5note10wifichn")
                || device.Equals("gt58ltebmc")) || model != null && (model.Contains("SM-P580") || model.Contains("SM-T585") || model.Equals("SM-T585M")
                || model.Contains("SM-T587") || model.Equals("SM-T585C") || model.Equals("SM-T585N0") || model.Contains("SM-T580") || model.Equals("SM-T580X")
                || model.Contains("SM-P585") || model.Equals("SM-P585Y") || model.Contains("SM-T285")
                || model.Equals("SM-T285M") || model.Contains("SM-T287") || model.Equals("SM-T285YD") || model.Contains("SM-T280")
                || model.Contains("SM-T355") || model.Equals("SM-T355Y") || model.Equals("SM-T355C") || model.Equals("SM-T357T")
                || model.Contains("SM-T350") || model.Equals("SM-T350X")  || model.Equals("SM-T350X") || model.Contains("SM-P355")
                || model.Equals("SM-P355M") || model.Equals("SM-P355C") || model.Equals("SM-P355Y") || model.Contains("SM-P350")
                || model.Contains("SM-T555") || model.Equals("SM-T555C") || model.Contains("SM-T550") || model.Equals("SM-T550X")
                 || model.Contains("SM-P555") || model.Equals("SM-P555M") || model.Equals("SM-P555C") || model.Equals("SM-P555Y")
                || model.Equals("SM-P555K") || model.Equals("SM-P555L") || model.Equals("SM-P555S") || model.Contains("SM-P550")|| model.Equals("SM-T357W"))) 
            {
                // This block leans on Contains for model prefixes such as "SM-T580" and "SM-P555",
                // so suffixed regional variants are included.
                return SupportedDevices.SamsungGalaxyTabA;
            }

            //SamsungGalaxyS8
            if (device != null && (device.Equals("dreamlte") || device.Equals("dreamlteskt") || device.Equals("dreamqltecan")
                || device.Equals("dreamqltechn") || device.Equals("dreamqltesq")) ||
                model != null && (model.Equals("SM-G9500") || model.Contains("SM-G950") || model.Equals("SM-G950W")
                || model.Equals("SM-G950X") || model.Equals("SM-G950XC") || model.Equals("SM-G950XN") || model.Equals("SM-G950XU")))
            {
                // "SM-G9500" reaches here through Contains("SM-G950"); it does not contain
                // "SM-G900", so the earlier S5 block does not take it.
                return SupportedDevices.SamsungGalaxyS8;
            }

            //medtronic
            if (device != null && device.Contains("medtronic") || model != null && model.Equals("IMPL-14-007"))
                return SupportedDevices.Medtronic;

            //SamsungGalaxyTabA8MF
            if (device != null && (device.Equals("gta2slte") || device.Equals("gta2sltektt") || device.Equals("gta2sltelgt")
                        || device.Equals("gta2slteskt") || device.Equals("gta2slteskt")) ||
                model != null && (model.Equals("SM-T385") || model.Equals("SM-T385K") || model.Equals("SM-T385L")
                || model.Equals("SM-T385S")))
            {
                // Only exact matches are used here, so model "SM-T385C" fails this block and falls
                // through to the next one.
                return SupportedDevices.SamsungGalaxyTabA8MF;
            }

            // SamsungGalaxyTabA8CNMF
            if (device != null && device.Equals("gta2sltechn") || model != null && model.Equals("SM-T385C"))
            {
                return SupportedDevices.SamsungGalaxyTabA8CNMF;
            }
            // Reached only when no family block matched.
            return GetDeviceName();
        }

        /// <summary>
        /// Uses the model alone when it already starts with the manufacturer (case-sensitive),
        /// otherwise prefixes the capitalised manufacturer. Example: manufacturer "motorola" with
        /// model "moto g" gives "Motorola moto g", and the model keeps its own casing.
        /// </summary>
        private static string GetDeviceName()
        {
            var manufacturer = Build.Manufacturer;
            var model = Build.Model;
            if (model.StartsWith(manufacturer))
            {
                return Capitalize(model);
            }
            return Capitalize(manufacturer) + " " + model;
        }

        /// <summary>
        /// Uppercases the first letter at the start of the string and the first letter after each
        /// whitespace, leaving every other character as it is. Leading non-letters do not clear the
        /// flag. Example: "3d phone" → '3' kept, 'd' → 'D', the space sets the flag again, 'p' →
        /// 'P', giving "3D Phone". An empty string returns empty.
        /// </summary>
        private static string Capitalize(string str)
        {
            var arr = str.ToCharArray();
            bool capitalizeNext = true;
            var phrase = new StringBuilder();
            foreach (char c in arr)
            {
                if (capitalizeNext && Char.IsLetter(c))
                {
                    phrase.Append(Char.ToUpper(c));
                    capitalizeNext = false;
                    continue;
                }
                if (Char.IsWhiteSpace(c))
                {
                    capitalizeNext = true;
                }
                phrase.Append(c);
            }

            return phrase.ToString();
        }
    }
}
