using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Utilities;

namespace BleDemo
{
    /// <summary>
    /// The host's key-value settings (on Android Foundation.Droid's SharedPreference), kept while the demo runs.
    /// </summary>
    public class HostSharedPreference : ISharedPreference
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public string GetString(string key)
        {
            return _values.TryGetValue(key, out object value) ? value as string : null;
        }

        public void SetStringList(string key, List<string> values)
        {
            _values[key] = new List<string>(values);
        }

        public List<string> GetStringList(string key)
        {
            return _values.TryGetValue(key, out object value) ? new List<string>((List<string>)value) : new List<string>();
        }

        public void ClearValue(string key)
        {
            _values.Remove(key);
        }
    }
}
