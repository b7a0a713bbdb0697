/*
 * Picks a country list for an application and brand, sorts a fresh copy alphabetically and returns
 * it, and separately names the default country for each application. SortedList routes KioskApp
 * and OpticsApp to the kiosk lists and MfApps_Basic to the MFA lists, and the brand then picks the
 * array. An unmatched application or brand yields an empty list rather than null. The arrays are
 * never reordered, because each call sorts a new copy.
 */
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public class SupportedCountries
    {

        #region Declaration

        /// <summary>
        /// This has the same entries as _countryListMfaBrivivia plus Brazil. Both include the
        /// "Zzzzz" entry, which is also DefaultCountry's value for MfApps_Basic.
        /// </summary>
        private readonly string[] _countryListMfaTorronix =
        {
            "India","China","Singapore","Hong Kong","Indonesia","Taiwan","Malaysia","Thailand", "Pakistan", "Bangladesh", "SriLanka",
            "Myanmar", "Cambodia","Philippines","Vietnam","Iran","Syria", "Albania", "Algeria", "Argentina", "Armenia", "Azerbaijan", "Belarus",
            "Belgium","Benin","Bolivia", "Bosnia & Herzegovina", "Bulgaria", "Chile",
            "Costa Rica", "Croatia", "Cyprus", "Ecuador", "Egypt", "El Salvador", "Estonia",
            "Ethiopia", "Finland", "Greece", "Guatemala", "Iraq", "Ivory Coast", "Kazakhstan", "Kenya", "Kosovo",
            "Kyrgyzstan", "Latvia", "Lebanon", "Libya", "Lithuania", "Macedonia", "Malta", "Mexico", "Moldova",
            "Nigeria", "Oman", "Palestinian Ter / Gaza", "Palestinian Ter / West Bank", "Peru", "Portugal",
            "Romania", "Senegal", "Serbia", "Slovakia", "Sudan", "Tanzania", "Togo", "Tunisia", "Turkmenistan",
            "U.A.E.", "Ukraine", "Uruguay", "Yemen, Republic of",
            "South Korea", "South Africa", "Russia", "Japan","Brazil","Zzzzz"
        };
        private readonly string[] _countryListMfaBrivivia =
        {
            "India","China","Singapore","Hong Kong","Indonesia","Taiwan","Malaysia","Thailand", "Pakistan", "Bangladesh", "SriLanka", 
            "Myanmar", "Cambodia","Philippines","Vietnam","Iran","Syria", "Albania", "Algeria", "Argentina", "Armenia", "Azerbaijan", "Belarus",
            "Belgium","Benin","Bolivia", "Bosnia & Herzegovina", "Bulgaria", "Chile",
            "Costa Rica", "Croatia", "Cyprus", "Ecuador", "Egypt", "El Salvador", "Estonia",
            "Ethiopia", "Finland", "Greece", "Guatemala", "Iraq", "Ivory Coast", "Kazakhstan", "Kenya", "Kosovo",
            "Kyrgyzstan", "Latvia", "Lebanon", "Libya", "Lithuania", "Macedonia", "Malta", "Mexico", "Moldova",
            "Nigeria", "Oman", "Palestinian Ter / Gaza", "Palestinian Ter / West Bank", "Peru", "Portugal",
            "Romania", "Senegal", "Serbia", "Slovakia", "Sudan", "Tanzania", "Togo", "Tunisia", "Turkmenistan",
            "U.A.E.", "Ukraine", "Uruguay", "Yemen, Republic of",
            "South Korea", "South Africa", "Russia", "Japan","Zzzzz"
        };
        /// <summary>
        /// Used only by GetVibeSupportedContries; unlike the other lists, it has no "Zzzzz" entry.
        /// </summary>
        private readonly string[] _countrylistMFAVibe = {"India", "China", "Indonesia", "Pakistan", "Bangladesh", "Russia", "Japan", "Mexico", "Philippines", "Ethiopia", "Vietnam", "Egypt","Thailand", "Iran", "South Korea", "Taiwan", "SriLanka", "Brazil" };

        /// <summary>
        /// Both kiosk lists hold China, which DefaultCountry returns for KioskApp, so that default
        /// appears in either kiosk list.
        /// </summary>
        private readonly string[] _countryListKioskSiemensVibe = { "China","Zzzzz"};

        private readonly string[] _countryListKioskBriviviaMf = { "China","Zzzzz"};

        #endregion

        #region Public Methods

        public List<string> SortedList(EnumApplication applicationName , EnumBrand brand)
        {
            var sortedCountryList = new List<string>();

            // OpticsApp shares the kiosk lists; any other application leaves the empty list
            // created above.
            switch (applicationName)
            {
                    case EnumApplication.KioskApp:
                        sortedCountryList = BrandSpecificListForKiosk(brand);
                        break;
                    case EnumApplication.OpticsApp:
                        sortedCountryList = BrandSpecificListForKiosk(brand);
                        break;
                    case EnumApplication.MfApps_Basic:
                        sortedCountryList = BrandSpecificListForMf(brand);
                        break;
            }
            return sortedCountryList;
      }

        public string DefaultCountry(EnumApplication applicationName)
        {
            // Every application except KioskApp, including OpticsApp, gets "Zzzzz"; the
            // MfApps_Basic case only restates the initial value.
            var defaultCountry = "Zzzzz";
            switch (applicationName)
            {
                case EnumApplication.MfApps_Basic:
                    defaultCountry = "Zzzzz";
                    break;
                case EnumApplication.KioskApp:
                    defaultCountry = "China";
                    break;
            }
            return defaultCountry;
        }

        #endregion
        #region Private Methods

        private List<string> BrandSpecificListForKiosk(EnumBrand brand)
        {
            var sortedCountryList = new List<string>();
            // Only the two brand cases here have kiosk lists; any other brand returns an empty
            // list.
            switch (brand)
            {
                case EnumBrand.BriviviaMf:
                    // OrderBy with v.ToString() on a string sorts by the string itself using the
                    // default, culture-sensitive comparer, and ToList makes an independent copy.
                    sortedCountryList = new List<string>(_countryListKioskBriviviaMf).OrderBy(v => v.ToString()).ToList();
                    break;
                case EnumBrand.SiemensVibe:
                    sortedCountryList = new List<string>(_countryListKioskSiemensVibe).OrderBy(v => v.ToString()).ToList();
                    break;
            }
            return sortedCountryList;

        }

        private List<string> BrandSpecificListForMf(EnumBrand brand)
        {
            var sortedCountryList = new List<string>();
            // A brand that matches no case returns the empty list created above.
            switch (brand)
            {
                case EnumBrand.BriviviaMf:
                // the brands the Basic app sets (Bootstrapper, brand selection, country popup) under Foundation's names
                case EnumBrand.Brivivia:
                case EnumBrand.Belmerex:
                case EnumBrand.BelmerexMedical:
                case EnumBrand.ValsavanByTordelix:
                case EnumBrand.OpenHearing:
                    // All six cases above share this list, which lacks Brazil.
                    sortedCountryList = new List<string>(_countryListMfaBrivivia).OrderBy(v => v.ToString()).ToList();
                    break;
                case EnumBrand.TorronixMf:
                    sortedCountryList = new List<string>(_countryListMfaTorronix).OrderBy(v => v.ToString()).ToList();
                    break;
                // These brand values use _countryListMfaTorronix rather than _countrylistMFAVibe,
                // so their list includes Brazil and "Zzzzz".
                case EnumBrand.SiemensVibe:
                case EnumBrand.VIBE:
                    sortedCountryList = new List<string>(_countryListMfaTorronix).OrderBy(v => v.ToString()).ToList();
                    break;
            }
            return sortedCountryList;

        }

        /// <summary>
        /// Returns the sorted list from _countrylistMFAVibe regardless of application or brand;
        /// each call builds a new list.
        /// </summary>
        public List<string> GetVibeSupportedContries()
        {
            return new List<string>(_countrylistMFAVibe).OrderBy(v => v.ToString()).ToList();
        }
        #endregion
    }
}
