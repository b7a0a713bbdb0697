// Stands in for Android (Mono.Android): Android.Util (attribute sets from layout XML, metrics, log).
// Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeIntValue(string namespaceUri, string name, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue);
        float GetAttributeFloatValue(string namespaceUri, string name, float defaultValue);
        int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue);
    }

    /// <summary>The attributes of one element of a layout XML file.</summary>
    public sealed class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        private readonly List<XAttribute> _attributes;

        public AttributeSet(XElement element)
        {
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public int AttributeCount => _attributes.Count;

        public string GetAttributeName(int index) => _attributes[index].Name.LocalName;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name)
        {
            return _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }

        /// <summary>An android: attribute with @string/, @color/, @dimen/ references resolved.</summary>
        public string Android(string name) => Resolve(GetAttributeValue(AndroidNamespace, name));

        public int GetAttributeIntValue(string namespaceUri, string name, int defaultValue)
        {
            // int.TryParse reads plain decimal digits only, so a hex value such as 0x10 gives the
            // default, where Android's attribute parser also reads hex.
            return int.TryParse(Resolve(GetAttributeValue(namespaceUri, name)), out var value) ? value : defaultValue;
        }

        public bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue)
        {
            return bool.TryParse(Resolve(GetAttributeValue(namespaceUri, name)), out var value) ? value : defaultValue;
        }

        public float GetAttributeFloatValue(string namespaceUri, string name, float defaultValue)
        {
            return float.TryParse(Resolve(GetAttributeValue(namespaceUri, name)), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue)
        {
            var id = ResourceId(GetAttributeValue(namespaceUri, name));
            return id != 0 ? id : defaultValue;
        }

        /// <summary>The id a reference like "@+id/Name" or "@string/Name" stands for (0 if none).</summary>
        public static int ResourceId(string reference)
        {
            if (reference == null || !reference.StartsWith("@") || !reference.Contains("/"))
            {
                return 0;
            }
            var parts = reference.TrimStart('@', '+').Split('/');
            var kind = parts[0].Replace("android:", string.Empty);
            return Runtime.ResourceIdManager.GetId(kind, parts[1]);
        }

        private static string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@") || value.StartsWith("@+id") || value.StartsWith("@id"))
            {
                return value;
            }
            var parts = value.TrimStart('@').Split('/');
            return parts.Length == 2 ? App.AndroidHost.Resources.ValueOf(parts[0], parts[1]) ?? value : value;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These are fixed values for a 1080 by 1920 pixel screen at density 1 (160 dpi); on
        /// Android they come from the device's screen.
        /// </summary>
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
        public int DensityDpi { get; set; } = 160;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Xdpi { get; set; } = 160f;
        public float Ydpi { get; set; } = 160f;
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            // Only sp and dp are scaled here, and px, pt, in and mm come back unchanged; Android
            // converts pt, in and mm through xdpi (pt as value × xdpi / 72).
            return unit == ComplexUnitType.Sp ? value * metrics.ScaledDensity : unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }

    /// <summary>android.util.Log: written to standard error.</summary>
    public static class Log
    {
        public static int Debug(string tag, string message) => Write("D", tag, message);
        public static int Info(string tag, string message) => Write("I", tag, message);
        public static int Warn(string tag, string message) => Write("W", tag, message);
        public static int Error(string tag, string message) => Write("E", tag, message);
        public static int Verbose(string tag, string message) => Write("V", tag, message);

        private static int Write(string level, string tag, string message)
        {
            // Lines go to standard error and the result is always 0, whereas Android's Log writes
            // to logcat and returns the number of bytes written.
            Console.Error.WriteLine(level + "/" + tag + ": " + message);
            return 0;
        }
    }
}
