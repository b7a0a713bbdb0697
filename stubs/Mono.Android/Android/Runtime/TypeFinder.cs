// Stands in for Android (Mono.Android): how the runtime finds the app's classes (views named in layouts, Resource).
// Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    /// <summary>Finds types of the app and its libraries by name (the Java class names layouts use).</summary>
    internal static class TypeFinder
    {
        private static Dictionary<string, Type> _byName;
        private static int _assemblyCount;

        /// <summary>Every type of the loaded assemblies and the project assemblies they reference.</summary>
        public static IEnumerable<Type> AllTypes()
        {
            return Assemblies().SelectMany(SafeTypes);
        }

        /// <summary>Finds a type by its full name, ignoring case (Java packages are lower case).</summary>
        public static Type Find(string fullName)
        {
            var assemblies = Assemblies();
            if (_byName == null || assemblies.Count != _assemblyCount)
            {
                _byName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var type in assemblies.SelectMany(SafeTypes))
                {
                    if (type.FullName != null && !_byName.ContainsKey(type.FullName.Replace('+', '.')))
                    {
                        _byName[type.FullName.Replace('+', '.')] = type;
                    }
                }
                _assemblyCount = assemblies.Count;
            }
            return _byName.TryGetValue(fullName, out var found) ? found : null;
        }

        private static List<Assembly> Assemblies()
        {
            var seen = new Dictionary<string, Assembly>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies().Where(IsProject));
            while (queue.Count > 0)
            {
                var assembly = queue.Dequeue();
                var name = assembly.GetName().Name;
                if (seen.ContainsKey(name))
                {
                    continue;
                }
                seen[name] = assembly;
                foreach (var reference in assembly.GetReferencedAssemblies())
                {
                    if (seen.ContainsKey(reference.Name) || !IsProject(reference.Name))
                    {
                        continue;
                    }
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return seen.Values.ToList();
        }

        private static bool IsProject(Assembly assembly)
        {
            return !assembly.IsDynamic && IsProject(assembly.GetName().Name);
        }

        private static bool IsProject(string name)
        {
            return !(name.StartsWith("System") || name.StartsWith("Microsoft") || name.StartsWith("netstandard")
                     || name == "mscorlib" || name.StartsWith("xunit") || name.StartsWith("testhost"));
        }

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
