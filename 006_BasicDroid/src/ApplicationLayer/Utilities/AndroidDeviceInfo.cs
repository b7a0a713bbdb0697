using System;
using System.Text;
using Android.OS;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;


namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class AndroidDeviceInfo
    {
        public string GetDeviceType()
        {
            var device = Build.Device;
            var brand = Build.Model;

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
                || device.Equals("ks01ltelgt")) || brand != null && (brand.Equals("GT-I9500") || brand.Equals("GT-I9505")
                || brand.Equals("GT-I9505X") || brand.Equals("GT-I9506") || brand.Equals("GT-I9507")
                || brand.Equals("GT-I9507V") || brand.Equals("GT-I9508") || brand.Equals("GT-I9508C")
                || brand.Equals("GT-I9508V") || brand.Equals("GT-I9515") || brand.Equals("GT-I9515L") || brand.Contains("GT-I95")
                || brand.Equals("SAMSUNG-SGH-I337") || brand.Equals("SAMSUNG-SGH-I337Z")
                || brand.Equals("SC-04E") || brand.Contains("SCH-I545") || brand.Equals("SCH-I545L") || brand.Equals("SCH-I545PP") || brand.Contains("SCH-I959")
                || brand.Contains("SCH-R970") || brand.Equals("SCH-R970C") || brand.Equals("SCH-R970X") || brand.Equals("SGH-I337M")
                || brand.Contains("SGH-M919") || brand.Equals("SGH-M919V") || brand.Equals("SGH-S970G")
                || brand.Equals("SHV-E300K") || brand.Equals("SHV-E300L") || brand.Equals("SHV-E300S")
                || brand.Contains("SHV-E300") || brand.Equals("SHV-E330K") || brand.Equals("SHV-E330L")
                || brand.Contains("SHV-E330") || brand.Equals("SM-S975L") || brand.Contains("SPH-L720") || brand.Equals("SPH-L720T")))
            {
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
                || device.Equals("lentisltektt") || device.Equals("lentisltelgt") || device.Equals("lentislteskt")) || brand != null
                    && (brand.Equals("SAMSUNG-SM-G900A") || brand.Equals("SAMSUNG-SM-G900AZ") || brand.Equals("SC-04F") || brand.Equals("SCL23") || brand.Equals("SM-G9006W")
                || brand.Equals("SM-G9008W") || brand.Equals("SM-G9009W") || brand.Equals("SM-G900F") || brand.Equals("SM-G900FQ")
                || brand.Equals("SM-G900H") || brand.Equals("SM-G900I") || brand.Equals("SM-G900K") || brand.Equals("SM-G900L")
                || brand.Equals("SM-G900M") || brand.Equals("SM-G900MD") || brand.Equals("SM-G900P") || brand.Equals("SM-G900R4")
                || brand.Equals("SM-G900R6") || brand.Equals("SM-G900R7") || brand.Equals("SM-G900S") || brand.Equals("SM-G900T")
                || brand.Equals("SM-G900T1") || brand.Equals("SM-G900T3") || brand.Equals("SM-G900T4") || brand.Equals("SM-G900V")
                || brand.Equals("SM-G900W8") || brand.Equals("SM-G900X") || brand.Contains("SM-G900") || brand.Equals("SM-G906K")
                || brand.Equals("SM-G906L") || brand.Equals("SM-G906S") || brand.Contains("SM-G906") || brand.Equals("SM-S903VL") || brand.Contains("SM-S903")))
            {
                return SupportedDevices.SamsungGalaxyS5;
            }

            //SamsungGalaxyS6
            if (device!=null && (device.Equals("SC-05G") || device.Equals("zeroflte") || device.Equals("zeroflteacg")
                || device.Equals("zeroflteaio") || device.Equals("zeroflteatt") || device.Equals("zerofltebmc")
                || device.Equals("zerofltechn") || device.Equals("zerofltectc") || device.Equals("zerofltektt")
                || device.Equals("zerofltelgt") || device.Equals("zerofltelra") || device.Equals("zerofltemtr")
                || device.Equals("zeroflteskt") || device.Equals("zerofltespr") || device.Equals("zerofltetfnvzw")
                || device.Equals("zerofltetmo") || device.Equals("zeroflteusc") || device.Equals("zerofltevzw")) || brand != null
                    && (brand.Equals("SAMSUNG-SM-G920A") || brand.Equals("SAMSUNG-SM-G920AZ") || brand.Equals("SC-05G") || brand.Equals("SM-G9200") || brand.Equals("SM-G9208")
                || brand.Equals("SM-G9209") || brand.Equals("SM-G920F") || brand.Equals("SM-G920I") || brand.Equals("SM-G920K")
                || brand.Equals("SM-G920L") || brand.Equals("SM-G920P") || brand.Equals("SM-G920R4") || brand.Equals("SM-G920R6")
                || brand.Equals("SM-G920R7") || brand.Equals("SM-G920S") || brand.Equals("SM-G920T") || brand.Equals("SM-G920T1")
                || brand.Equals("SM-G920V") || brand.Equals("SM-G920W8") || brand.Equals("SM-G920X") || brand.Contains("SM-G920")
                || brand.Equals("SM-S906L") || brand.Contains("SM-S906") || brand.Equals("SM-S907VL") || brand.Contains("SM-S907")))
            {
                return SupportedDevices.SamsungGalaxyS6;
            }

            //SamsungGalaxyS7
            if (device!=null && (device.Equals("herolte") || device.Equals("heroltebmc") || device.Equals("heroltektt") || device.Equals("heroltelgt")
                || device.Equals("herolteskt") || device.Equals("heroqlteacg") || device.Equals("heroqlteaio")
                || device.Equals("heroqlteatt") || device.Equals("heroqltecctvzw") || device.Equals("heroqltechn")
                || device.Equals("heroqltelra") || device.Equals("heroqltemtr") || device.Equals("heroqltespr")
                || device.Equals("heroqltetfnvzw") || device.Equals("heroqltetmo") || device.Equals("heroqlteue")
                || device.Equals("heroqlteusc") || device.Equals("heroqltevzw")) || brand != null
                    && (brand.Equals("SAMSUNG-SM-G930A") || brand.Equals("SAMSUNG-SM-G930AZ") || brand.Equals("SM-G9300")
                || brand.Equals("SM-G9308") || brand.Equals("SM-G930F") || brand.Equals("SM-G930K")
                || brand.Equals("SM-G930L") || brand.Equals("SM-G930P") || brand.Equals("SM-G930R4")
                || brand.Equals("SM-G930R6") || brand.Equals("SM-G930R7") || brand.Equals("SM-G930S") || brand.Equals("SM-G930T")
                || brand.Equals("SM-G930T1") || brand.Equals("SM-G930U") || brand.Equals("SM-G930V") || brand.Equals("SM-G930VC")
                || brand.Equals("SM-G930VL") || brand.Equals("SM-G930W8") || brand.Equals("SM-G930X") || brand.Contains("SM-G930") ))
            {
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
                || device.Equals("gt58ltebmc")) || brand != null && (brand.Contains("SM-P580") || brand.Contains("SM-T585") || brand.Equals("SM-T585M")
                || brand.Contains("SM-T587") || brand.Equals("SM-T585C") || brand.Equals("SM-T585N0") || brand.Contains("SM-T580") || brand.Equals("SM-T580X")
                || brand.Contains("SM-P585") || brand.Equals("SM-P585Y") || brand.Contains("SM-T285")
                || brand.Equals("SM-T285M") || brand.Contains("SM-T287") || brand.Equals("SM-T285YD") || brand.Contains("SM-T280")
                || brand.Contains("SM-T355") || brand.Equals("SM-T355Y") || brand.Equals("SM-T355C") || brand.Equals("SM-T357T")
                || brand.Contains("SM-T350") || brand.Equals("SM-T350X")  || brand.Equals("SM-T350X") || brand.Contains("SM-P355")
                || brand.Equals("SM-P355M") || brand.Equals("SM-P355C") || brand.Equals("SM-P355Y") || brand.Contains("SM-P350")
                || brand.Contains("SM-T555") || brand.Equals("SM-T555C") || brand.Contains("SM-T550") || brand.Equals("SM-T550X")
                 || brand.Contains("SM-P555") || brand.Equals("SM-P555M") || brand.Equals("SM-P555C") || brand.Equals("SM-P555Y")
                || brand.Equals("SM-P555K") || brand.Equals("SM-P555L") || brand.Equals("SM-P555S") || brand.Contains("SM-P550")|| brand.Equals("SM-T357W"))) 
            {
                return SupportedDevices.SamsungGalaxyTabA;
            }

            //SamsungGalaxyS8
            if (device != null && (device.Equals("dreamlte") || device.Equals("dreamlteskt") || device.Equals("dreamqltecan")
                || device.Equals("dreamqltechn") || device.Equals("dreamqltesq")) ||
                brand != null && (brand.Equals("SM-G9500") || brand.Contains("SM-G950") || brand.Equals("SM-G950W")
                || brand.Equals("SM-G950X") || brand.Equals("SM-G950XC") || brand.Equals("SM-G950XN") || brand.Equals("SM-G950XU")))
            {
                return SupportedDevices.SamsungGalaxyS8;
            }

            //medtronic
            if (device != null && device.Contains("medtronic") || brand != null && brand.Equals("IMPL-14-007"))
                return SupportedDevices.Medtronic;

            //SamsungGalaxyTabA8MF
            if (device != null && (device.Equals("gta2slte") || device.Equals("gta2sltektt") || device.Equals("gta2sltelgt")
                        || device.Equals("gta2slteskt") || device.Equals("gta2slteskt")) ||
                brand != null && (brand.Equals("SM-T385") || brand.Equals("SM-T385K") || brand.Equals("SM-T385L")
                || brand.Equals("SM-T385S")))
            {
                return SupportedDevices.SamsungGalaxyTabA8MF;
            }

            // SamsungGalaxyTabA8CNMF
            if (device != null && device.Equals("gta2sltechn") || brand != null && brand.Equals("SM-T385C"))
            {
                return SupportedDevices.SamsungGalaxyTabA8CNMF;
            }
            return GetDeviceName();
        }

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
