// Stands in for Android (Mono.Android): Android.OS.BaseBundle and Bundle, a plain key/value map.
// Android is a host that is not rebuilt.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool IsEmpty => Values.Count == 0;

        public int Size() => Values.Count;

        public bool ContainsKey(string key) => key != null && Values.ContainsKey(key);

        public void Remove(string key) => Values.Remove(key);

        public void Clear() => Values.Clear();

        public ICollection<string> KeySet() => Values.Keys;

        /// <summary>
        /// A null key throws ArgumentNullException here, as it does in every Put method, because
        /// the map is a Dictionary. Android's Bundle, which is backed by an ArrayMap, accepts null
        /// keys.
        /// </summary>
        public object Get(string key) => Values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string value) => Values[key] = value;
        public void PutInt(string key, int value) => Values[key] = value;
        public void PutLong(string key, long value) => Values[key] = value;
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public void PutDouble(string key, double value) => Values[key] = value;
        public void PutStringArray(string key, string[] value) => Values[key] = value;
        public void PutIntArray(string key, int[] value) => Values[key] = value;

        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int value ? value : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Get(key) is long value ? value : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool value ? value : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => Get(key) is double value ? value : defaultValue;
        public string[] GetStringArray(string key) => Get(key) as string[];
        public int[] GetIntArray(string key) => Get(key) as int[];
    }

    public sealed class Bundle : BaseBundle
    {
        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            PutAll(other);
        }

        public void PutAll(Bundle other)
        {
            // A null bundle is skipped silently here, both by PutAll and by the copy constructor.
            // Android dereferences it and throws NullPointerException.
            if (other == null)
            {
                return;
            }
            foreach (var pair in other.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        public void PutFloat(string key, float value) => Values[key] = value;
        public void PutBundle(string key, Bundle value) => Values[key] = value;
        public void PutParcelable(string key, IParcelable value) => Values[key] = value;
        public void PutSerializable(string key, object value) => Values[key] = value;
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => Values[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => Values[key] = new List<string>(value);
        public void PutIntegerArrayList(string key, IList<Java.Lang.Object> value) => Values[key] = value;

        public float GetFloat(string key, float defaultValue = 0) => Get(key) is float value ? value : defaultValue;
        public Bundle GetBundle(string key) => Get(key) as Bundle;
        public Java.Lang.Object GetParcelable(string key) => Java.Lang.Object.Box(Get(key));
        public object GetSerializable(string key) => Get(key);
        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;
        public IList<Java.Lang.Object> GetIntegerArrayList(string key) => Get(key) as IList<Java.Lang.Object>;

        public void PutByte(string key, sbyte value) => Values[key] = value;
        public sbyte GetByte(string key, sbyte defaultValue = 0) => Get(key) is sbyte value ? value : defaultValue;
    }
}
