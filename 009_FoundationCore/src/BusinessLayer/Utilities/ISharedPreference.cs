using System.Collections.Generic;

namespace Foundation.Core.BusinessLayer.Utilities
{
    /// <summary>
    /// Key/value store of the platform that lasts between runs.
    /// </summary>
    public interface ISharedPreference
    {
        void SetString(string key, string value);

        string GetString(string key);

        void SetStringList(string key, List<string> values);

        List<string> GetStringList(string key);

        void ClearValue(string key);
    }
}
