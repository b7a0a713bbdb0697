using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace Basic.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Loaded once when the type is first used. If the resource is missing or the JSON does not
    /// parse, the error surfaces as a TypeInitializationException.
    /// </summary>
    public static class MFAppConfiguration
    {
        static MFAppConfiguration()
        {
            ConfigDictionary = GetKeyValuePair();
        }

        public static IDictionary<string, string> ConfigDictionary { get; set; }

        private static IDictionary<string, string> GetKeyValuePair()
        {
            // Get the namespace the json file is in 
            var ns = typeof(MFAppConfiguration).Namespace;
            // The resource name is the namespace plus the file name, so moving the file or
            // renaming the namespace breaks the lookup.
            var resourceName = ns + ".MFAppConfig.json";

            // Build the Assembly qualified name from classes FullName and AssiatantName(Assembly Name)
            string assemblyQualifiedName = typeof(MFAppConfiguration).AssemblyQualifiedName;
            string fullName = typeof(MFAppConfiguration).FullName;
            // Removing FullName and the leading ", " leaves only the assembly display name. The
            // Type part is dropped from the qualified name.
            AssemblyName asn = new AssemblyName(assemblyQualifiedName.Remove(0, fullName.Length).TrimStart(',', ' '));

            // load the assembly to get the embedded file
            Assembly assembly = Assembly.Load(asn);

            // read the embedded json file
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)))
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
            }
        }
    }
}
