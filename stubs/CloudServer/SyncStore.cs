// Stands in for the company cloud's store of patients and documents that 005 CloudSyncManager pushes to and
// pulls from through Basic.Core.ServiceAccessLayer.IWebClient. Each item is kept as the client sent it, keyed by
// its id field (patientId / documentId), stamped with the time it changed; deletions are kept as stamped ids so
// that a pull since a time also names what was deleted since then.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace CloudServer
{
    public class SyncStore
    {
        private static readonly object ClockLock = new object();
        private static DateTime _lastStamp = DateTime.MinValue;

        private readonly object _lock = new object();
        private readonly string _path;
        private readonly Dictionary<string, Entry> _entries;

        public SyncStore(string path, string keyName)
        {
            _path = path;
            KeyName = keyName;
            _entries = JsonFile.Load<List<Entry>>(path).ToDictionary(entry => entry.Id);
        }

        public string KeyName { get; }

        public int Upsert(IList<JsonNode> items)
        {
            lock (_lock)
            {
                foreach (var item in items)
                {
                    string id = Key(item, KeyName);
                    _entries[id] = new Entry { Id = id, Modified = Stamp(), Data = item.DeepClone() };
                }
                JsonFile.Save(_path, _entries.Values.ToList());
                return items.Count;
            }
        }

        public int Delete(IList<string> ids)
        {
            lock (_lock)
            {
                foreach (string id in ids)
                {
                    _entries[id] = new Entry { Id = id, Modified = Stamp(), Deleted = true };
                }
                JsonFile.Save(_path, _entries.Values.ToList());
                return ids.Count;
            }
        }

        /// <summary>
        /// Deletes the items whose field (e.g. patientId) is one of the values: a deleted patient's documents.
        /// </summary>
        public void DeleteWhere(string field, IList<string> values)
        {
            List<string> ids;
            lock (_lock)
            {
                ids = _entries.Values.Where(entry => !entry.Deleted && values.Contains(Key(entry.Data, field)))
                    .Select(entry => entry.Id).ToList();
            }
            Delete(ids);
        }

        /// <summary>
        /// What changed after the given time (everything when null): the stored items, the deleted ids, and the
        /// latest modification time, which the client sends as "since" on its next pull.
        /// </summary>
        public object ChangedSince(DateTime? after, string since)
        {
            lock (_lock)
            {
                var changed = _entries.Values.Where(entry => after == null || entry.Modified > after.Value).OrderBy(entry => entry.Modified).ToList();
                return new
                {
                    items = changed.Where(entry => !entry.Deleted).Select(entry => entry.Data).ToList(),
                    deletedIds = changed.Where(entry => entry.Deleted).Select(entry => entry.Id).ToList(),
                    lastModificationDateTime = _entries.Count == 0 ? since ?? ""
                        : _entries.Values.Max(entry => entry.Modified).ToString("o")
                };
            }
        }

        public static string Key(JsonNode item, string field)
        {
            var value = (item as JsonObject)?[field] as JsonValue;
            return value != null && value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : null;
        }

        /// <summary>
        /// The body as a JSON array, or null when it is not one.
        /// </summary>
        public static async Task<IList<JsonNode>> ReadArray(HttpRequest request)
        {
            try
            {
                return (await JsonNode.ParseAsync(request.Body)) is JsonArray array ? array.ToList() : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        // Strictly increasing UTC times, so that no two changes share a stamp.
        private static DateTime Stamp()
        {
            lock (ClockLock)
            {
                var now = DateTime.UtcNow;
                _lastStamp = now > _lastStamp ? now : _lastStamp.AddTicks(1);
                return _lastStamp;
            }
        }

        public class Entry
        {
            public string Id { get; set; }
            public DateTime Modified { get; set; }
            public bool Deleted { get; set; }
            public JsonNode Data { get; set; }
        }
    }
}
