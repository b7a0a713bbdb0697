using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Sets the language of the application (implemented on the platform side).
    /// </summary>
    public interface ILocalizationManager
    {
        /// <summary>
        /// The languages the application offers, by language code.
        /// </summary>
        Dictionary<string, EnumLanguage> SupportedLanguages { get; }

        void InitLanguage(EnumLanguage initLanguage = EnumLanguage.en);

        void UpdateLanguage(EnumLanguage enumLanguage, object context = null);

        string GetLanguageCode(EnumLanguage enumLanguage);
    }
}
