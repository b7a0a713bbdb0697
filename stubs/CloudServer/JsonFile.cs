// Part of the server stand-in (see Program.cs): reads and writes the JSON files kept in the data folder.

using System.IO;
using System.Text.Json;

namespace CloudServer
{
    public static class JsonFile
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            WriteIndented = true
        };

        /// <summary>
        /// Property names as written (Status, Message), where the client's classes have them so.
        /// </summary>
        public static readonly JsonSerializerOptions AsWritten = new JsonSerializerOptions();

        public static T Load<T>(string path) where T : new()
        {
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options) ?? new T() : new T();
        }

        /// <summary>
        /// Writes to a temporary file first, so a stop half-way never leaves a broken file.
        /// </summary>
        public static void Save<T>(string path, T value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(value, Options));
            File.Move(temp, path, true);
        }
    }
}
