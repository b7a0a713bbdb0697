// Stands in for Android (Mono.Android): resource ids and names, mapped through the app's generated Resource class.
// Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Android.Runtime
{
    /// <summary>
    /// Maps resource ids to names and back through the Resource classes (nested Id, Layout, String, ...).
    /// The app's Resource class (AndroidHost.ResourceType, else the one beside the Application class) comes first;
    /// library Resource classes take the app's numbers for the names they share, as Android's build does.
    /// </summary>
    public static class ResourceIdManager
    {
        private static readonly object Sync = new object();
        private static bool _updating;
        private static Dictionary<int, (string Kind, string Name)> _names;
        private static Dictionary<(string Kind, string Name), int> _ids;

        /// <summary>Gives the library Resource classes the app's numbers (called by generated Resource classes).</summary>
        public static void UpdateIdValues()
        {
            var app = AndroidHost.ResourceType;
            if (app == null || _updating)
            {
                return;
            }
            lock (Sync)
            {
                _updating = true;
                try
                {
                    var appIds = Fields(app).GroupBy(f => (f.Kind, f.Field.Name)).ToDictionary(g => g.Key, g => g.First().Field.GetValue(null));
                    foreach (var library in ResourceClasses().Where(t => t != app))
                    {
                        foreach (var (kind, field) in Fields(library))
                        {
                            if (!field.IsLiteral && !field.IsInitOnly && appIds.TryGetValue((kind, field.Name), out var value)
                                && field.FieldType == value.GetType())
                            {
                                field.SetValue(null, value);
                            }
                        }
                    }
                    _names = null;
                }
                finally
                {
                    _updating = false;
                }
            }
        }

        /// <summary>The name of a resource id, e.g. "Btn_Done", or null.</summary>
        public static string GetName(int id)
        {
            Build();
            return _names.TryGetValue(id, out var entry) ? entry.Name : null;
        }

        /// <summary>The kind of a resource id ("id", "layout", "string", ...), or null.</summary>
        public static string GetKind(int id)
        {
            Build();
            return _names.TryGetValue(id, out var entry) ? entry.Kind : null;
        }

        /// <summary>The id of a resource by kind ("id", "string", ...) and name, or 0.</summary>
        public static int GetId(string kind, string name)
        {
            Build();
            return _ids.TryGetValue((kind.ToLowerInvariant(), name), out var id) ? id : 0;
        }

        /// <summary>Forgets the mapping (after the app's Resource class changed).</summary>
        internal static void Reset()
        {
            lock (Sync)
            {
                _names = null;
            }
        }

        private static void Build()
        {
            lock (Sync)
            {
                if (_names != null)
                {
                    return;
                }
                var names = new Dictionary<int, (string, string)>();
                var ids = new Dictionary<(string, string), int>();
                var classes = ResourceClasses().OrderBy(t => t == AndroidHost.ResourceType ? 0 : 1);
                foreach (var type in classes)
                {
                    foreach (var (kind, field) in Fields(type))
                    {
                        if (field.FieldType != typeof(int))
                        {
                            continue;
                        }
                        var id = (int)field.GetValue(null);
                        if (!names.ContainsKey(id))
                        {
                            names[id] = (kind, field.Name);
                        }
                        if (!ids.ContainsKey((kind, field.Name)))
                        {
                            ids[(kind, field.Name)] = id;
                        }
                    }
                }
                _ids = ids;
                _names = names;
            }
        }

        private static IEnumerable<Type> ResourceClasses()
        {
            var found = TypeFinder.AllTypes().Where(t => t.Name == "Resource" && !t.IsNested && t.Namespace != "Android"
                                                         && t.GetNestedTypes().Length > 0).ToList();
            if (AndroidHost.ResourceType != null && !found.Contains(AndroidHost.ResourceType))
            {
                found.Insert(0, AndroidHost.ResourceType);
            }
            return found;
        }

        private static IEnumerable<(string Kind, FieldInfo Field)> Fields(Type resource)
        {
            foreach (var nested in resource.GetNestedTypes())
            {
                var kind = KindOf(nested.Name);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    yield return (kind, field);
                }
            }
        }

        /// <summary>Resource class names (Id, Layout, Dimension, Boolean, Attribute, Styleable...) as layout XML writes them.</summary>
        private static string KindOf(string nestedName)
        {
            switch (nestedName)
            {
                case "Dimension": return "dimen";
                case "Boolean": return "bool";
                case "Attribute": return "attr";
                case "Animation": return "anim";
                case "Array": return "array";
                default: return nestedName.ToLowerInvariant();
            }
        }
    }
}
