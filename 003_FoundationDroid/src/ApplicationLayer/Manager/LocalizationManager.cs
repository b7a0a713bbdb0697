/*
 * Chooses which UI languages the app offers and applies one of them to the Android resource
 * configuration. The language table is built in the constructor, and again on any call to
 * GetSupportedLanguages, from AppData's application name and brand, so those must be set before
 * this manager is created. Other methods map a locale code to an EnumLanguage, or scan for the
 * first code whose value matches a language. The configuration manager records the chosen
 * language, and UpdateLanguage pushes a change into both the activity's and the application's
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Java.Util;

namespace Foundation.Droid.ApplicationLayer.Manager
{
	public class LocalizationManager : ILocalizationManager
	{
		private readonly IFoundationConfigurationManager _configurationManager;
		private readonly ILogger _logger;
		/// <summary>
		/// Maps locale codes to languages; each language appears under one key per table, so the
		/// reverse lookups below find a single code.
		/// </summary>
		private Dictionary<string, EnumLanguage> _supportedLanguages;

		public LocalizationManager(ILogger logger, IFoundationConfigurationManager configurationManager)
		{
			_supportedLanguages = GetSupportedLanguages();
			_configurationManager = configurationManager;
			_logger = logger;
		}

		Dictionary<string, EnumLanguage> ILocalizationManager.SupportedLanguages => _supportedLanguages;

		/// <summary>
		/// Passing en, the default, means detect from the device: the device locale's language code
		/// goes through GetLanguage, with en as the fallback for an unsupported code. Any other
		/// value is used as given. Example: device language de in a table holding de gives
		/// EnumLanguage.de, culture "de" and new Locale("de").
		/// </summary>
		public void InitLanguage(EnumLanguage initLanguage = EnumLanguage.en)
		{
			try
			{
				EnumLanguage language;
				if (initLanguage != EnumLanguage.en)
				{
					language = initLanguage;
				}
				else
				{
					language = GetLanguage(((Context)AppData.ApplicationContext).Resources.Configuration.Locale.Language);
				}
				var culture = _supportedLanguages.FirstOrDefault(x => x.Value.Equals(language)).Key;
				((Context)AppData.ApplicationContext).Resources.Configuration.Locale = new Locale(culture);
				_configurationManager.Language = language;
				// Set only when every step above succeeded; the catch below stores a fallback
				// language but leaves this flag untouched.
				_configurationManager.IsLanguageInitialized = true;
			}
			catch (Exception e)
			{
				_logger.Log("Android InitLocalization Failed. English is set as default language", e.StackTrace);
				// The managedservices application falls back to zh; all others fall back to en.
				if (EnumApplication.managedservices == _configurationManager.AppName)
				{
					_configurationManager.Language = EnumLanguage.zh;
				}
				else
				{
					_configurationManager.Language = EnumLanguage.en;
				}
			}
		}

		/// <summary>
		/// Changes nothing when the language is not in the current table, because the reverse
		/// lookup then gives a null code.
		/// </summary>
		public void UpdateLanguage(EnumLanguage enumLanguage, object context = null)
		{
			var androidConfiguration = ((Context)AppData.ApplicationContext).Resources.Configuration;

			var culture = _supportedLanguages.FirstOrDefault(x => x.Value.Equals(enumLanguage)).Key;
			if (!string.IsNullOrEmpty(culture))
			{
				// Locale.Taiwan carries language zh and country TW; a one-argument Locale built
				// from "zh_TW" would keep the whole key as its language with no country.
				if ((culture.Equals("zh_tw")) || (culture.Equals("zh_TW")))
				{
					androidConfiguration.Locale = Locale.Taiwan;
				}
				else
				{
					androidConfiguration.Locale = new Locale(culture);
				}

				// The optional context is typed object, so Resources is resolved at runtime; a
				// null context skips the activity update and only the application resources
				// change.
				dynamic activityContext = context;
				activityContext?.Resources.UpdateConfiguration(androidConfiguration, null);

				((Context)AppData.ApplicationContext).Resources.UpdateConfiguration(androidConfiguration, null);

				_configurationManager.Language = enumLanguage;
			}
		}

		/// <summary>
		/// Exact, case-sensitive key lookup; unknown codes return en, e.g. lower-case "zh_tw" is
		/// not a key and yields en.
		/// </summary>
		public EnumLanguage GetLanguage(string locale)
		{
			var result = EnumLanguage.en;
			if (_supportedLanguages.ContainsKey(locale))
			{
				_supportedLanguages.TryGetValue(locale, out result);
			}

			return result;
		}

		public string Localize(string key)
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns null when the language is not in the current table.
		/// </summary>
		public string GetLanguageCode(EnumLanguage enumLanguage)
		{
			return _supportedLanguages.FirstOrDefault(x => x.Value.Equals(enumLanguage)).Key;
		}

		/// <summary>
		/// Builds the table for the running application and also replaces the field that the other
		/// methods read.
		/// </summary>
		public Dictionary<string, EnumLanguage> GetSupportedLanguages()
		{
			if (AppData.ApplicationName == EnumApplication.hicare)
			{
				if (AppData.ApplicationBrand == EnumBrand.unify)
				{
					_supportedLanguages = new Dictionary<string, EnumLanguage>
					{
						{ "en", EnumLanguage.en}
					};
				}
				else
				{
					_supportedLanguages = new Dictionary<string, EnumLanguage>
						{
							{ "en", EnumLanguage.en},
							{ "de", EnumLanguage.de},
							{ "zh", EnumLanguage.zh},
							{ "zh_TW", EnumLanguage.zh_tw }, //Android uses the locale convention country code always in CAPS along with country code in lower Case
							{ "ja", EnumLanguage.ja},
							{ "nl", EnumLanguage.nl},
							{ "it", EnumLanguage.it},
							{ "es", EnumLanguage.es},
							{ "fr", EnumLanguage.fr},
							{ "nb", EnumLanguage.nb},
							{ "tr", EnumLanguage.tr},
							{ "cs", EnumLanguage.cs},
							{ "pl", EnumLanguage.pl},
							{ "pt", EnumLanguage.pt},
							{ "da", EnumLanguage.da},
							{ "sv", EnumLanguage.sv},
							{ "ru", EnumLanguage.ru},
							{ "ko", EnumLanguage.ko},
							{ "hu", EnumLanguage.hu},
							{ "fi", EnumLanguage.fi}
						};
				}
			}
			else if (AppData.ApplicationName == EnumApplication.hicentral || AppData.ApplicationName == EnumApplication.Basic) // Basic offers the same languages (its Language_* strings)
			{
				_supportedLanguages = new Dictionary<string, EnumLanguage>
					{
						{ "en", EnumLanguage.en},
						{ "fr", EnumLanguage.fr},
						{ "es", EnumLanguage.es},
						{ "hi", EnumLanguage.hi},
						{ "zh", EnumLanguage.zh},
						{ "zh_TW", EnumLanguage.zh_tw },
						{ "ja", EnumLanguage.ja},
						{ "ru", EnumLanguage.ru},
						{ "ko", EnumLanguage.ko},
						{ "fi", EnumLanguage.fi},
						{ "th", EnumLanguage.th}
					};
			}
			else if (AppData.ApplicationName == EnumApplication.managedservices)
			{
				_supportedLanguages = new Dictionary<string, EnumLanguage>
					{
						{ "zh", EnumLanguage.zh },
						{ "en", EnumLanguage.en },
						{ "hi", EnumLanguage.hi },
						{ "ja", EnumLanguage.ja },
						{ "ko", EnumLanguage.ko}
					};
			}
			else if (AppData.ApplicationName == EnumApplication.mde)
			{
				_supportedLanguages = new Dictionary<string, EnumLanguage>
					{
						{ "en", EnumLanguage.en },
						{ "de", EnumLanguage.de },
						{ "nl", EnumLanguage.nl },
						{ "pt", EnumLanguage.pt },
						{ "fr", EnumLanguage.fr },
						{ "zh", EnumLanguage.zh}
					};
			}
			return _supportedLanguages;
		}
	}
}
