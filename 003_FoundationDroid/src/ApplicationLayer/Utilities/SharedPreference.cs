/*
 * Stores integers, strings, booleans and string lists in the Android default shared preferences.
 * Each public method logs its call and then calls GetSharedPreferences, which caches the context
 * and preferences on first use. Writes go through an editor committed with Apply, so memory
 * updates at once and the disk write happens in the background. String lists are saved as one JSON
 * string under the given key.
 */
using Android.Content;
using Android.Preferences;
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Utilities;
using Org.Json;

namespace Foundation.Droid.ApplicationLayer.Utilities
{
    public class SharedPreference : ISharedPreference
    {
        private const string LogTag = "Shared Preferences";

        private readonly ILogger _logger;

        /// <summary>
        /// Set once by the first GetSharedPreferences call and kept for the object's lifetime.
        /// </summary>
        private Context _context;
        /// <summary>
        /// Cached default preferences; every accessor reads or writes through this instance.
        /// </summary>
        private ISharedPreferences _preferences;

        public SharedPreference(ILogger logger)
        {
            _logger = logger;
        }

        public void SetInteger(string key, int value)
        {
            _logger.File(LogTag, "Inside SetInteger method.");

            GetSharedPreferences(AppData.ApplicationContext);
            var preferenceEditor = _preferences.Edit();
            preferenceEditor.PutInt(key, value);
            preferenceEditor.Apply();
        }

        public int GetInteger(string key)
        {
            _logger.File(LogTag, "Inside GetInteger method.");

            GetSharedPreferences(AppData.ApplicationContext);
            // A missing key reads as 0, so a stored 0 and an absent key look the same.
            return _preferences.GetInt(key, 0);
        }

        public void SetString(string key, string value)
        {
            _logger.File(LogTag, "Inside SetString method.");

            GetSharedPreferences(AppData.ApplicationContext);
            var preferenceEditor = _preferences.Edit();
            preferenceEditor.PutString(key, value);
            preferenceEditor.Apply();
        }

        public string GetString(string key)
        {
            _logger.File(LogTag, "Inside GetString method.");

            GetSharedPreferences(AppData.ApplicationContext);
            // A missing key yields an empty string rather than null.
            return _preferences.GetString(key, string.Empty);
        }

        public void SetBoolean(string key, bool value)
        {
            _logger.File(LogTag, "Inside SetBoolean method.");

            GetSharedPreferences(AppData.ApplicationContext);
            var preferenceEditor = _preferences.Edit();
            preferenceEditor.PutBoolean(key, value);
            preferenceEditor.Apply();
        }

        public bool GetBoolean(string key, bool defValue = false)
        {
            _logger.File(LogTag, "Inside GetBool method.");

            GetSharedPreferences(AppData.ApplicationContext);
            return _preferences.GetBoolean(key, defValue);
        }

        public void SetStringList(string key, List<string> values)
        {
            _logger.File(LogTag, "Inside SetStringAsList method.");

            GetSharedPreferences(AppData.ApplicationContext);
            var preferenceEditor = _preferences.Edit();
            // Items become a JSON object keyed by their 1-based position, so ["a","b"] is stored
            // as {"1":"a","2":"b"}.
            var jsonObject = new JSONObject();
            var i = 0;
            foreach (var value in values)
            {
                // Incrementing before the put makes the first key "1", matching the 1-based read
                // loop in GetStringList.
                i++;
                jsonObject.Put(i.ToString(), value);
            }
            preferenceEditor.PutString(key, jsonObject.ToString());
            preferenceEditor.Apply();
        }

        public List<string> GetStringList(string key)
        {
            _logger.File(LogTag, "Inside GetStringList method.");

            GetSharedPreferences(AppData.ApplicationContext);
            var jsonString = _preferences.GetString(key, string.Empty);
            // Returns null when the key is absent or holds an empty string, not an empty list.
            if (string.IsNullOrEmpty(jsonString))
                return null;
            var jsonObject = new JSONObject(jsonString);
            // A saved empty list is stored as {}, so it also reads back as null.
            if (jsonObject.Length() == 0)
                return null;
            var list = new List<string>();
            // Assumes the keys are exactly "1" to Length(), as SetStringList writes them; with 3
            // entries it reads "1", "2" and "3" in order. A missing key makes Get throw a
            // JSONException.
            for (var i = 1; i <= jsonObject.Length(); i++)
            {
                var value = jsonObject.Get(i.ToString());
                list.Add(value.ToString());
            }
            return list;
        }

        public void ClearValue(string key)
        {
            _logger.File(LogTag, "Inside GetValueAsList method.");

            GetSharedPreferences(AppData.ApplicationContext);
            _logger.File(LogTag, "Checking if preference contains key.");
            // Removal only runs when the key exists, so clearing an absent key does not open an
            // editor.
            if (_preferences.Contains(key))
            {
                _logger.File(LogTag, "Preference contains key.");

                var preferenceEditor = _preferences.Edit();
                _logger.File(LogTag, "Clearing key.");
                preferenceEditor.Remove(key);
                _logger.File(LogTag, "Saving Preference.");
                preferenceEditor.Apply();
            }
        }

        /// <summary>
        /// Only the first context passed is kept; later calls ignore their argument once _context
        /// is set.
        /// </summary>
        private void GetSharedPreferences(Context context)
        {
            if (_context == null)
            {
                _context = context;
            }
            if (_preferences == null)
            {
                _preferences = PreferenceManager.GetDefaultSharedPreferences(_context);
            }
        }
    }
}
