// Stand-in for the SimpleJSON kit: JSON.Parse reads JSON text (through System.Text.Json) into a tree of JSONNodes.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>A JSON value. Reading a field or index that is not there gives null, and null reads as a null string.</summary>
    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } }
        public virtual JSONNode this[string aKey] { get { return null; } }
        public virtual string Value { get { return string.Empty; } }
        public virtual int Count { get { return 0; } }
        public virtual JSONArray AsArray { get { return this as JSONArray; } }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                {
                    JSONClass c = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject()) c.Set(p.Name, From(p.Value));
                    return c;
                }
                case JsonValueKind.Array:
                {
                    JSONArray a = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray()) a.Append(From(item));
                    return a;
                }
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                default:
                    // numbers, true, false and null keep the text they were written with
                    return new JSONData(e.GetRawText());
            }
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> m_List = new List<JSONNode>();

        internal void Append(JSONNode n) { m_List.Add(n); }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= m_List.Count ? null : m_List[aIndex]; }
        }
        public override int Count { get { return m_List.Count; } }
    }

    public class JSONClass : JSONNode
    {
        readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        internal void Set(string aKey, JSONNode n) { m_Dict[aKey] = n; }

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                return m_Dict.TryGetValue(aKey, out n) ? n : null;
            }
        }
    }

    public class JSONData : JSONNode
    {
        readonly string m_Data;

        public JSONData(string aData) { m_Data = aData; }

        public override string Value { get { return m_Data; } }
    }

    public static class JSON
    {
        /// <summary>The tree of the JSON text; null for empty text. Text that is not JSON throws.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON)) return null;
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
            {
                return JSONNode.From(doc.RootElement);
            }
        }
    }
}
