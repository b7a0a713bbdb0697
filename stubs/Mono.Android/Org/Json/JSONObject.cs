// Stands in for Android (Mono.Android): org.json.JSONObject, bundled with Android. Android is a host that is not rebuilt.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Org.Json
{
    /// <summary>A JSON object keeping its names in the order they were put.</summary>
    public class JSONObject : Java.Lang.Object
    {
        private readonly JsonObject _json;

        public JSONObject()
        {
            _json = new JsonObject();
        }

        public JSONObject(string json)
        {
            try
            {
                _json = JsonNode.Parse(json) as JsonObject ?? throw new JSONException("Value is not a JSONObject: " + json);
            }
            catch (JsonException e)
            {
                throw new JSONException(e.Message);
            }
        }

        public JSONObject Put(string name, Java.Lang.Object value)
        {
            // A null value stores a JSON null under the name, while org.json's put removes the
            // name.
            _json[name] = value?.Value is string || value?.Value == null ? JsonValue.Create(value?.ToString()) : JsonValue.Create(value.Value);
            return this;
        }

        public JSONObject Put(string name, int value) => Set(name, JsonValue.Create(value));
        public JSONObject Put(string name, long value) => Set(name, JsonValue.Create(value));
        public JSONObject Put(string name, double value) => Set(name, JsonValue.Create(value));
        public JSONObject Put(string name, bool value) => Set(name, JsonValue.Create(value));

        public int Length() => _json.Count;

        public bool Has(string name) => _json.ContainsKey(name);

        public Java.Lang.Object Get(string name)
        {
            if (!_json.TryGetPropertyValue(name, out var node))
            {
                throw new JSONException("No value for " + name);
            }
            // Values that are not strings come back as their JSON text, not as typed values such
            // as Integer or JSONObject as in org.json.
            return node is JsonValue value && value.TryGetValue<string>(out var text) ? (Java.Lang.Object)text : node?.ToJsonString();
        }

        public string GetString(string name) => Get(name).ToString();

        public string OptString(string name) => Has(name) ? GetString(name) : string.Empty;

        public IEnumerable<string> Keys() => _json.Select(p => p.Key).ToList();

        public override string ToString() => _json.ToJsonString();

        private JSONObject Set(string name, JsonNode value)
        {
            _json[name] = value;
            return this;
        }
    }

    public class JSONException : System.Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }
}
