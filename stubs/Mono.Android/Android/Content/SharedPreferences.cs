// Stands in for Android (Mono.Android): ISharedPreferences, kept in a file under the app's files folder
// (FilesFolder/shared_prefs/NAME.xml, Android's own format) so they last between runs. Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        IDictionary<string, object> All { get; }
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly string _file;

        private SharedPreferences(string file)
        {
            _file = file;
        }

        public static ISharedPreferences Open(string name)
        {
            return new SharedPreferences(Path.Combine(AndroidHost.FilesFolder, "shared_prefs", name + ".xml"));
        }

        public IDictionary<string, object> All => Read();

        public bool Contains(string key) => Read().ContainsKey(key);
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public string GetString(string key, string defValue) => Read().TryGetValue(key, out var v) && v is string s ? s : defValue;
        /// <summary>
        /// A key stored with another type gives the default value here, while Android throws a
        /// ClassCastException; the getters beside this one behave the same way.
        /// </summary>
        public int GetInt(string key, int defValue) => Read().TryGetValue(key, out var v) && v is int i ? i : defValue;
        public long GetLong(string key, long defValue) => Read().TryGetValue(key, out var v) && v is long l ? l : defValue;
        public float GetFloat(string key, float defValue) => Read().TryGetValue(key, out var v) && v is float f ? f : defValue;
        public bool GetBoolean(string key, bool defValue) => Read().TryGetValue(key, out var v) && v is bool b ? b : defValue;
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) =>
            Read().TryGetValue(key, out var v) && v is ICollection<string> set ? set : defValues;

        private Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(_file))
            {
                return values;
            }
            foreach (var element in XElement.Load(_file).Elements())
            {
                var key = (string)element.Attribute("name");
                var value = (string)element.Attribute("value");
                switch (element.Name.LocalName)
                {
                    case "string": values[key] = element.Value; break;
                    case "int": values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "long": values[key] = long.Parse(value, CultureInfo.InvariantCulture); break;
                    case "float": values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                    case "boolean": values[key] = bool.Parse(value); break;
                    case "set": values[key] = element.Elements("string").Select(s => s.Value).ToList(); break;
                }
            }
            return values;
        }

        private void Write(Dictionary<string, object> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            var map = new XElement("map", values.Select(pair => Element(pair.Key, pair.Value)));
            map.Save(_file);
        }

        private static XElement Element(string key, object value)
        {
            switch (value)
            {
                case string s: return new XElement("string", new XAttribute("name", key), s);
                case int i: return new XElement("int", new XAttribute("name", key), new XAttribute("value", i));
                case long l: return new XElement("long", new XAttribute("name", key), new XAttribute("value", l));
                case float f: return new XElement("float", new XAttribute("name", key), new XAttribute("value", f.ToString(CultureInfo.InvariantCulture)));
                case bool b: return new XElement("boolean", new XAttribute("name", key), new XAttribute("value", b ? "true" : "false"));
                default: return new XElement("set", new XAttribute("name", key), ((IEnumerable<string>)value).Select(s => new XElement("string", s)));
            }
        }

        private sealed class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private readonly List<string> _removed = new List<string>();
            private bool _clear;

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values?.ToList());

            public ISharedPreferencesEditor Remove(string key)
            {
                _removed.Add(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            /// <summary>
            /// The file is written at once, before this returns, where Android updates memory at
            /// once and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();

            public bool Commit()
            {
                lock (typeof(SharedPreferences))
                {
                    var values = _clear ? new Dictionary<string, object>() : _owner.Read();
                    // Every removal is applied before any put, so Remove followed by Put on the
                    // same key keeps the value, and Put followed by Remove also keeps it; on
                    // Android, whichever of the two calls comes last wins.
                    foreach (var key in _removed)
                    {
                        values.Remove(key);
                    }
                    foreach (var pair in _changes)
                    {
                        if (pair.Value == null)
                        {
                            values.Remove(pair.Key);
                        }
                        else
                        {
                            values[pair.Key] = pair.Value;
                        }
                    }
                    _owner.Write(values);
                }
                // This always returns true, while Android returns false when the write fails; a
                // failed write throws here instead.
                return true;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        /// <summary>The app's default preferences: PACKAGE_preferences.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}
