// Stands in for Android (Mono.Android): java.util.Locale as Xamarin binds it. Android is a host that is not rebuilt.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, string.Empty)
        {
        }

        public Locale(string language, string country)
        {
            // Java keeps the argument whole, but here a language such as "en_US" or "en-US" is
            // split into language and country.
            var parts = (language ?? string.Empty).Split('_', '-');
            Language = parts[0].ToLowerInvariant();
            Country = (string.IsNullOrEmpty(country) && parts.Length > 1 ? parts[1] : country ?? string.Empty).ToUpperInvariant();
        }

        public string Language { get; }
        public string Country { get; }

        /// <summary>
        /// The default is fixed at en_US instead of the device's locale.
        /// </summary>
        public static Locale Default { get; private set; } = new Locale("en", "US");
        public static Locale English { get; } = new Locale("en");
        public static Locale Us { get; } = new Locale("en", "US");
        public static Locale German { get; } = new Locale("de");
        public static Locale Taiwan { get; } = new Locale("zh", "TW");
        public static Locale Chinese { get; } = new Locale("zh");

        public string DisplayLanguage => Culture()?.Parent.EnglishName ?? Language;
        public string DisplayCountry => string.IsNullOrEmpty(Country) ? string.Empty : new RegionInfo(Country).EnglishName;
        public string DisplayName => DisplayLanguage + (string.IsNullOrEmpty(Country) ? string.Empty : " (" + DisplayCountry + ")");

        public static void SetDefault(Locale locale) => Default = locale;

        public override bool Equals(object obj) => obj is Locale other && other.ToString() == ToString();

        public override int GetHashCode() => ToString().GetHashCode();

        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;

        private CultureInfo Culture()
        {
            try
            {
                return new CultureInfo(string.IsNullOrEmpty(Country) ? Language : Language + "-" + Country);
            }
            catch (CultureNotFoundException)
            {
                return null;
            }
        }
    }
}
