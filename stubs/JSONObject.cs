// Stand-in for the JSONObject library: reads and writes JSON through System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private JsonNode node;

    private JSONObject(JsonNode node)
    {
        this.node = node;
    }

    public static JSONObject Create()
    {
        return new JSONObject(new JsonObject());
    }

    /// <summary>
    /// Text that is not JSON gives an object whose IsNull is true.
    /// </summary>
    public static JSONObject Create(string text)
    {
        try
        {
            return new JSONObject(JsonNode.Parse(text));
        }
        catch (JsonException)
        {
            return new JSONObject(null);
        }
    }

    public static JSONObject Create(string text, int maxDepth, bool storeExcessLevels, bool strict)
    {
        return Create(text);
    }

    public JSONObject this[string key]
    {
        get
        {
            return HasField(key) ? new JSONObject(node[key]) : null;
        }
    }

    public bool HasField(string key)
    {
        return node is JsonObject && node.AsObject().ContainsKey(key);
    }

    /// <summary>
    /// An array's items or an object's values.
    /// </summary>
    public List<JSONObject> list
    {
        get
        {
            List<JSONObject> items = new List<JSONObject>();
            foreach (JsonNode item in node.AsArray())
            {
                items.Add(new JSONObject(item));
            }
            return items;
        }
    }

    public double n
    {
        get
        {
            return double.Parse(node.ToJsonString(), CultureInfo.InvariantCulture);
        }
    }

    public float f
    {
        get
        {
            return (float)n;
        }
    }

    public string str
    {
        get
        {
            return node == null ? null : node.GetValue<string>();
        }
    }

    public bool b
    {
        get
        {
            return node.GetValue<bool>();
        }
    }

    public bool IsNull
    {
        get
        {
            return node == null;
        }
    }

    public void AddField(string key, string value)
    {
        node[key] = JsonValue.Create(value);
    }

    public void AddField(string key, int value)
    {
        node[key] = JsonValue.Create(value);
    }

    public void AddField(string key, bool value)
    {
        node[key] = JsonValue.Create(value);
    }

    public void AddField(string key, JSONObject value)
    {
        node[key] = value.node;
    }

    /// <summary>
    /// Turns this into an array if it is not one, then appends the value.
    /// </summary>
    public void Add(int value)
    {
        if (!(node is JsonArray))
        {
            node = new JsonArray();
        }
        node.AsArray().Add(value);
    }

    /// <summary>
    /// Compact JSON text that Create parses back.
    /// </summary>
    public override string ToString()
    {
        return node == null ? "null" : node.ToJsonString();
    }
}
