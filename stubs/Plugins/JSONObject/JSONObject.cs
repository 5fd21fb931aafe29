// Stand-in for the JSONObject kit: parses JSON text (through System.Text.Json) into a tree of JSONObjects and prints it back as JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// One JSON value. Objects keep their keys and values in two parallel lists, arrays their values in list.
/// A string's text is in str (null for every other type); a number keeps the text it was written with, so
/// ToString gives back a big integer id exactly.
/// </summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list;
    public List<string> keys;
    public string str;
    public bool b;
    string number;

    /// <summary>Parses the text; text that is empty or not JSON gives a NULL object.</summary>
    public JSONObject(string text)
    {
        if (string.IsNullOrEmpty(text)) return;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                Read(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            type = Type.NULL;
            list = null;
            keys = null;
            Debug.LogWarning("improper JSON formatting:" + text);
        }
    }

    JSONObject(JsonElement e)
    {
        Read(e);
    }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                list = new List<JSONObject>();
                keys = new List<string>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                list = new List<JSONObject>();
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(new JSONObject(item));
                break;
            case JsonValueKind.String:
                type = Type.STRING;
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                number = e.GetRawText();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                type = Type.BOOL;
                b = e.ValueKind == JsonValueKind.True;
                break;
            default:
                type = Type.NULL;
                break;
        }
    }

    /// <summary>The number of values in an object or array; -1 for any other type.</summary>
    public int Count
    {
        get { return list == null ? -1 : list.Count; }
    }

    /// <summary>The value at index in an array or object; null when there is none.</summary>
    public JSONObject this[int index]
    {
        get
        {
            if (list == null || index < 0 || index >= list.Count) return null;
            return list[index];
        }
    }

    public JSONObject this[string index]
    {
        get { return GetField(index); }
    }

    /// <summary>The value under name in an object; null when the object has no such field or this is no object.</summary>
    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT) return null;
        for (int i = 0; i < keys.Count; i++)
            if (keys[i] == name) return list[i];
        return null;
    }

    /// <summary>The value as JSON text: a string in quotes, a number as it was written.</summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Print(sb);
        return sb.ToString();
    }

    void Print(StringBuilder sb)
    {
        switch (type)
        {
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    Quote(sb, keys[i]);
                    sb.Append(':');
                    list[i].Print(sb);
                }
                sb.Append('}');
                break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    list[i].Print(sb);
                }
                sb.Append(']');
                break;
            case Type.STRING:
                Quote(sb, str);
                break;
            case Type.NUMBER:
                sb.Append(number);
                break;
            case Type.BOOL:
                sb.Append(b ? "true" : "false");
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}
