// Stand-in for the JSONObject class that the scripts use (no registry serves it), over System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    static readonly JsonSerializerOptions compact = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly JsonNode node;

    public JSONObject() => node = new JsonObject();

    /// <summary>Empty or broken text gives an object whose GetField returns null.</summary>
    public JSONObject(string text)
    {
        try
        {
            node = JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            node = null;
        }
    }

    JSONObject(JsonNode node) => this.node = node;

    public void AddField(string name, string val) => node.AsObject()[name] = val;

    public JSONObject GetField(string name) =>
        node is JsonObject obj && obj.TryGetPropertyValue(name, out JsonNode field) ? new JSONObject(field) : null;

    public JSONObject this[int index] => new JSONObject(node.AsArray()[index]);

    public int Count => node is JsonArray array ? array.Count : node is JsonObject obj ? obj.Count : 0;

    /// <summary>The field names of an object, in order.</summary>
    public List<string> keys => node is JsonObject obj ? obj.Select(pair => pair.Key).ToList() : new List<string>();

    /// <summary>A JSON string's value without its quotes; null for anything else.</summary>
    public string str => node is JsonValue value && value.TryGetValue(out string text) ? text : null;

    public static explicit operator bool(JSONObject json) => json.node.GetValue<bool>();

    public override string ToString() => node == null ? "null" : node.ToJsonString(compact);
}
