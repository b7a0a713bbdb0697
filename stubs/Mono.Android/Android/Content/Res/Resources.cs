// Stands in for Android (Mono.Android): Android.Content.Res.Resources, reading the app's Resources/values*/*.xml
// (in the app folder) by the names the app's Resource class gives the ids. Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private readonly Dictionary<string, Dictionary<(string Kind, string Name), XElement>> _byQualifier =
            new Dictionary<string, Dictionary<(string, string), XElement>>();

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public static Resources System => AndroidHost.Resources;

        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            // Only the locale is copied and the metrics argument is ignored, where Android applies
            // the whole configuration and the display metrics.
            if (config != null && config != Configuration)
            {
                Configuration.Locale = config.Locale;
            }
        }

        #region Values

        public string GetString(int id) => Value("string", id);

        /// <summary>A string with Java format arguments (%1$s, %d...) filled in.</summary>
        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            // Only the s, d, f and x conversions are rewritten to .NET placeholders, and any
            // flags, width or precision are dropped, so "%.2f" with 3.14159 prints "3.14159"
            // rather than "3.14" as Java's formatting would.
            var format = Regex.Replace(GetString(id), @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.\d+)?([sdfx])", m =>
                "{" + (m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : 0) + "}");
            var position = 0;
            format = Regex.Replace(format, @"\{0\}", m => "{" + position++ + "}");
            return string.Format(CultureInfo.InvariantCulture, format, formatArgs.Cast<object>().ToArray());
        }

        public string GetText(int id) => GetString(id);

        public Java.Lang.ICharSequence GetTextFormatted(int id) => new Java.Lang.String(GetString(id));

        public string[] GetStringArray(int id)
        {
            var element = Find("array", id);
            return element.Elements("item").Select(i => Text(i.Value)).ToArray();
        }

        public int[] GetIntArray(int id) => GetStringArray(id).Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();

        public int GetColor(int id) => ColorOf(id);

        public int GetColor(int id, Theme theme) => ColorOf(id);

        public float GetDimension(int id) => ParseDimension(Value("dimen", id));

        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 gives 2 where Android gives 3; Android also
        /// turns a nonzero value that rounds to 0 into 1 or -1, while this gives 0.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        public bool GetBoolean(int id) => bool.Parse(Value("bool", id));

        public int GetInteger(int id) => int.Parse(Value("integer", id), CultureInfo.InvariantCulture);

        /// <summary>
        /// A blank drawable (drawables are names only here); a drawable XML file (Resources/drawable/NAME.xml) whose
        /// root is &lt;clip&gt; gives a ClipDrawable.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            var name = ResourceIdManager.GetName(id);
            var file = global::System.IO.Path.Combine(AndroidHost.AppFolder, "Resources", "drawable", name + ".xml");
            var root = name != null && global::System.IO.File.Exists(file) ? XElement.Load(file).Name.LocalName : null;
            return root == "clip" ? new ClipDrawable { Name = name } : new ShapeDrawable { Name = name };
        }

        public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var kind = defType;
            if (name.Contains("/"))
            {
                var parts = name.Split('/');
                kind = parts[0].Substring(parts[0].IndexOf(':') + 1);
                name = parts[1];
            }
            return ResourceIdManager.GetId(kind, name);
        }

        public string GetResourceName(int id) => AndroidHost.PackageName + ":" + ResourceIdManager.GetKind(id) + "/" + ResourceIdManager.GetName(id);

        public string GetResourceEntryName(int id) => ResourceIdManager.GetName(id) ?? throw new NotFoundException("Unable to find resource ID #0x" + id.ToString("x"));

        /// <summary>The text of a value by kind and name ("string", "Title"), references followed; null if there is none.</summary>
        internal string ValueOf(string kind, string name)
        {
            var element = Find(kind, name);
            return element == null ? null : Follow(kind, Text(element.Value));
        }

        /// <summary>"12dp", "14sp", "3px", "1.5" as a number of pixels (density 1).</summary>
        public static float ParseDimension(string value)
        {
            var match = Regex.Match(value ?? string.Empty, @"^\s*(-?[\d.]+)");
            return match.Success ? float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0f;
        }

        private int ColorOf(int id)
        {
            if (Resource.IsFramework(id))
            {
                return id == Resource.Color.White ? Color.White : id == Resource.Color.Black ? (int)Color.Black : 0;
            }
            return Color.ParseColor(Value("color", id));
        }

        private string Value(string kind, int id) => Follow(kind, Text(Find(kind, id).Value));

        private string Follow(string kind, string value)
        {
            if (value.StartsWith("@") && value.Contains("/"))
            {
                var parts = value.TrimStart('@').Split('/');
                return ValueOf(parts[0], parts[1]) ?? value;
            }
            return value;
        }

        private XElement Find(string kind, int id)
        {
            var name = ResourceIdManager.GetName(id);
            return (name == null ? null : Find(kind, name))
                   ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + " " + name + ")");
        }

        /// <summary>The value element, from values-LANGUAGE/ first when the locale is not English.</summary>
        private XElement Find(string kind, string name)
        {
            var language = Configuration.Locale?.Language;
            // Only values-LANGUAGE and values are searched, so folders with a region or any other
            // qualifier (values-en-rGB, values-land, values-sw600dp, values-night) are never read,
            // unlike Android's best-match choice among all qualified folders.
            foreach (var qualifier in new[] { "values-" + language, "values" })
            {
                if (Table(qualifier).TryGetValue((kind, name), out var element))
                {
                    return element;
                }
            }
            return null;
        }

        private Dictionary<(string Kind, string Name), XElement> Table(string qualifier)
        {
            lock (_byQualifier)
            {
                if (!_byQualifier.TryGetValue(qualifier, out var table))
                {
                    table = new Dictionary<(string, string), XElement>();
                    var folder = global::System.IO.Path.Combine(AndroidHost.AppFolder, "Resources", qualifier);
                    if (Directory.Exists(folder))
                    {
                        foreach (var element in Directory.GetFiles(folder, "*.xml").SelectMany(f => XElement.Load(f).Elements()))
                        {
                            var kind = element.Name.LocalName.EndsWith("-array") ? "array" : element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                            var name = (string)element.Attribute("name");
                            if (kind != null && name != null)
                            {
                                table[(kind, name)] = element;
                            }
                        }
                    }
                    _byQualifier[qualifier] = table;
                }
                return table;
            }
        }

        /// <summary>A string value as Android reads it: quotes dropped, \n \' \" unescaped.</summary>
        private static string Text(string raw)
        {
            var text = raw.Trim();
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
            {
                text = text.Substring(1, text.Length - 2);
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
        }

        #endregion

        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public ColorStateList GetColorStateList(int id) => new ColorStateList(id);
    }

    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public float FontScale { get; set; } = 1f;
        public int ScreenWidthDp { get; set; } = 360;
        public int ScreenHeightDp { get; set; } = 640;
        public int SmallestScreenWidthDp { get; set; } = 360;

        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
    }

    /// <summary>The app's Assets/ folder in the app folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        private static string Root => global::System.IO.Path.Combine(AndroidHost.AppFolder, "Assets");

        /// <summary>The names (not paths) of the files and folders in an asset folder ("" for the top).</summary>
        public string[] List(string path)
        {
            var folder = global::System.IO.Path.Combine(Root, path ?? string.Empty);
            return Directory.Exists(folder)
                ? Directory.GetFileSystemEntries(folder).Select(global::System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                : new string[0];
        }

        public Stream Open(string fileName)
        {
            var file = global::System.IO.Path.Combine(Root, fileName);
            if (!File.Exists(file))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }
            return File.OpenRead(file);
        }

        public Stream Open(string fileName, Access mode) => Open(fileName);
    }

    public enum Access
    {
        Unknown = 0,
        Random = 1,
        Streaming = 2,
        Buffer = 3
    }
}
