// Stand-in for the game's server, which is not rebuilt: it answers on 127.0.0.1 every path that a job calls,
// from one plain data file per path (data/<path>.json, the reply with its res_code, res_message and res_data).
// The form is read, and the reply written, with the protocol's own encoding (csFileManager). A string value
// "{{name}}" in a data file is replaced by the request's field of that name, so values the client sent come
// back where the reply carries them. The only state kept is what requests sent, in named tables:
//   "$": [ { "table": "accounts", "key": "{{login_id}}",      the record this request works on
//            "expect": "new" | "known",                       it must not / must exist already
//            "optional": true,                                or the rule is skipped where the record is not there
//            "match": [ "password" ],                         these fields must equal the record's
//            "save": true, "set": { "user_id": "{{$id}}" },  keep the request's fields, and set these, in it
//            "remove": true,                                  or drop the record
//            "fail": { "res_code": ..., "res_message": ... } } ]   the reply when expect or match fails
// A known record's fields fill "{{name}}" where the request has no such field ("{{name|x}}": x when neither
// has it); "{{$id}}" is a new number, "{{$count:TABLE}}" the number of records in a table and "{{$add:A:B}}" a sum.
// "{{$record:name}}" is the field as the rule's record held it before the rule, also where the request sends a field
// of that name (e.g. a count to add to: "cnt": "{{$add:{{$record:cnt|0}}:{{cnt}}}}").
//   { "$each": "closet:{{_user_id}}", "item": { ... } }  becomes an array, one item per record of that table
//   ("$each" may name several tables; "in": { "idx": "{{list}}" } keeps the records whose field is in the list);
//   { "$count": { "$each": ... } }  becomes the number of items that array holds.
//   [ { "$each": ... }, { "$each": ... } ]  one array of the items of each in turn ("$count" of it counts them all).
// "$as": "other/path" answers, once the rules pass, as that path's data file does, with the values they set.
// data/$tables.json holds the records the tables start with (the server's own users), by table and key.
// A path that names a file in the data folder itself (data/files/Xml.zip) is sent as it is, for downloads;
// "{{$url}}" is the server's own address, for the download addresses a reply names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Text.Unicode;
using System.Threading;

public sealed class GameServer : IDisposable
{
    public const int DefaultPort = 18080;

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> tables = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
    int lastId = 100000;
    readonly string dataDir;
    Thread thread;
    public int Port { get; private set; }
    public string Url { get { return "http://127.0.0.1:" + Port; } }

    public GameServer(int port, string dataDir)
    {
        Port = port;
        this.dataDir = dataDir;
        listener.Prefixes.Add(Url + "/");
        string seed = Path.Combine(dataDir, "$tables.json");
        if (!File.Exists(seed)) return;
        foreach (KeyValuePair<string, JsonNode> table in (JsonObject)JsonNode.Parse(File.ReadAllText(seed)))
            foreach (KeyValuePair<string, JsonNode> record in (JsonObject)table.Value)
            {
                Dictionary<string, string> fields = Table(table.Key)[record.Key] = new Dictionary<string, string>();
                foreach (KeyValuePair<string, JsonNode> field in (JsonObject)record.Value)
                    fields[field.Key] = Resolve((string)field.Value, fields);
            }
    }

    /// <summary>A server on a free loopback port, answering from the data files beside the program.</summary>
    public static GameServer StartOnFreePort()
    {
        System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "data"));
        server.Start();
        return server;
    }

    public void Start()
    {
        listener.Start();
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    public void Dispose()
    {
        try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            catch (InvalidOperationException) { return; }
            try { Answer(ctx); }
            catch (Exception e) { Console.WriteLine("[server] " + e.Message); }
        }
    }

    void Answer(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath.Trim('/');
        string file = Path.Combine(dataDir, path);
        if (path.Length > 0 && File.Exists(file))
        {
            byte[] bytes = File.ReadAllBytes(file);
            Console.WriteLine("[server] /" + path + " -> file of " + bytes.Length + " bytes");
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
            return;
        }
        Dictionary<string, string> form = ReadForm(ctx.Request);
        string reply = Reply(path, form);
        if (reply == null)
        {
            Console.WriteLine("[server] /" + path + " -> 404 (no data file)");
            ctx.Response.StatusCode = 404;
            ctx.Response.Close();
            return;
        }
        byte[] body = Encoding.ASCII.GetBytes(csFileManager.EncriptString(reply));
        ctx.Response.StatusCode = 200;
        ctx.Response.ContentType = "text/plain";
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    /// <summary>The request's fields, each name and value decoded as the client encoded them.</summary>
    static Dictionary<string, string> ReadForm(HttpListenerRequest req)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        string body;
        using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
        foreach (string pair in body.Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
            string value = eq < 0 ? string.Empty : Unescape(pair.Substring(eq + 1));
            if (key == "_enc_type") { form[key] = value; continue; }
            form[Decode(key)] = Decode(value);
        }
        return form;
    }

    static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

    // csFileManager.DecriptString gives one char per byte; the client's text is UTF-8
    static string Decode(string s)
    {
        string chars = csFileManager.DecriptString(s);
        byte[] bytes = new byte[chars.Length];
        for (int i = 0; i < chars.Length; i++) bytes[i] = (byte)chars[i];
        return Encoding.UTF8.GetString(bytes);
    }

    static readonly JsonSerializerOptions ascii = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin) };

    /// <summary>The reply text for a path, or null when no data file answers it.</summary>
    public string Reply(string path, Dictionary<string, string> form)
    {
        string file = Path.Combine(dataDir, path + ".json");
        if (!File.Exists(file)) return null;
        JsonObject reply = (JsonObject)JsonNode.Parse(File.ReadAllText(file));
        Dictionary<string, string> values = new Dictionary<string, string>(form);
        lock (tables)
        {
            while (true)
            {
                JsonArray rules = reply["$"] as JsonArray;
                string next = (string)reply["$as"];
                reply.Remove("$");
                JsonObject failed = null;
                if (rules != null)
                    foreach (JsonNode rule in rules)
                        if ((failed = Apply((JsonObject)rule, form, values)) != null) break;
                if (failed != null) { reply = failed; break; }
                if (next == null) break;
                reply = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, next + ".json")));
            }
            reply = (JsonObject)Fill(reply, values);
        }
        Console.WriteLine("[server] /" + path + " -> res_code " + reply["res_code"]);
        return reply.ToJsonString(ascii);
    }

    // one "$" rule: null when it passes, else the reply to send instead
    JsonObject Apply(JsonObject rule, Dictionary<string, string> form, Dictionary<string, string> values)
    {
        Dictionary<string, Dictionary<string, string>> table = Table(Resolve((string)rule["table"], values));
        string key = Resolve((string)rule["key"], values);
        Dictionary<string, string> record;
        bool exists = table.TryGetValue(key, out record);
        if (!exists && (bool?)rule["optional"] == true) return null;
        string expect = (string)rule["expect"];
        bool ok = expect == null || (expect == "new") != exists;
        JsonArray match = rule["match"] as JsonArray;
        if (ok && match != null)
            foreach (JsonNode f in match)
            {
                string name = (string)f, sent;
                ok &= exists && form.TryGetValue(name, out sent) && record.ContainsKey(name) && record[name] == sent;
            }
        if (!ok)
        {
            JsonObject fail = rule["fail"] as JsonObject;
            return fail == null ? new JsonObject { ["res_code"] = 400, ["res_message"] = "" } : (JsonObject)Fill(fail, values);
        }
        foreach (string name in new List<string>(values.Keys)) if (name.StartsWith("$record:")) values.Remove(name);
        if (exists)
            foreach (KeyValuePair<string, string> kv in record)
            {
                if (!values.ContainsKey(kv.Key)) values[kv.Key] = kv.Value;
                values["$record:" + kv.Key] = kv.Value;
            }
        if ((bool?)rule["remove"] == true) { table.Remove(key); return null; }
        JsonObject set = rule["set"] as JsonObject;
        if ((bool?)rule["save"] == true || set != null)
        {
            if (record == null) table[key] = record = new Dictionary<string, string>();
            if ((bool?)rule["save"] == true)
                foreach (KeyValuePair<string, string> kv in form) if (!kv.Key.StartsWith("_")) record[kv.Key] = values[kv.Key] = kv.Value;
            if (set != null)
                foreach (KeyValuePair<string, JsonNode> kv in set) record[kv.Key] = values[kv.Key] = Resolve((string)kv.Value, values);
        }
        return null;
    }

    Dictionary<string, Dictionary<string, string>> Table(string name)
    {
        Dictionary<string, Dictionary<string, string>> t;
        if (!tables.TryGetValue(name, out t)) tables[name] = t = new Dictionary<string, Dictionary<string, string>>();
        return t;
    }

    // replaces the innermost {{token}} first, so a token may hold another: {{$count:parts:{{_user_id}}}}
    string Resolve(string text, Dictionary<string, string> values)
    {
        if (text == null) return null;
        Match m;
        while ((m = token.Match(text)).Success)
        {
            string name = m.Groups[1].Value, value;
            if (name == "$id") value = (++lastId).ToString();
            else if (name == "$url") value = Url;
            else if (name.StartsWith("$count:")) value = Table(name.Substring(7)).Count.ToString();
            else if (name.StartsWith("$add:"))
            {
                long sum = 0, n;
                foreach (string term in name.Substring(5).Split(':')) if (long.TryParse(term, out n)) sum += n;
                value = sum.ToString();
            }
            else
            {
                int bar = name.IndexOf('|');
                string key = bar < 0 ? name : name.Substring(0, bar);
                if (!values.TryGetValue(key, out value)) value = bar < 0 ? string.Empty : name.Substring(bar + 1);
            }
            text = text.Substring(0, m.Index) + value + text.Substring(m.Index + m.Length);
        }
        return text;
    }

    // "in": { "idx": "{{list}}" }: the record's field is one of the list's ':'- or ','-separated values
    bool In(Dictionary<string, string> record, JsonObject only, Dictionary<string, string> values)
    {
        foreach (KeyValuePair<string, JsonNode> kv in only)
        {
            string have;
            if (!record.TryGetValue(kv.Key, out have)) return false;
            if (Array.IndexOf(Resolve((string)kv.Value, values).Split(':', ','), have) < 0) return false;
        }
        return true;
    }

    static readonly Regex token = new Regex("\\{\\{([^{}]*)\\}\\}");

    JsonNode Fill(JsonNode node, Dictionary<string, string> values)
    {
        JsonObject obj = node as JsonObject;
        if (obj != null)
        {
            if (obj["$count"] != null) return JsonValue.Create(((JsonArray)Fill(obj["$count"], values)).Count.ToString());
            if (obj["$each"] != null)
            {
                JsonArray items = new JsonArray();
                JsonArray names = obj["$each"] as JsonArray ?? new JsonArray(obj["$each"].DeepClone());
                JsonObject only = obj["in"] as JsonObject;
                foreach (JsonNode name in names)
                    foreach (Dictionary<string, string> record in Table(Resolve((string)name, values)).Values)
                    {
                        if (only != null && !In(record, only, values)) continue;
                        Dictionary<string, string> itemValues = new Dictionary<string, string>(values);
                        foreach (KeyValuePair<string, string> kv in record) itemValues[kv.Key] = kv.Value;
                        items.Add(Fill(obj["item"], itemValues));
                    }
                return items;
            }
            JsonObject copy = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> kv in obj) copy[kv.Key] = Fill(kv.Value, values);
            return copy;
        }
        JsonArray arr = node as JsonArray;
        if (arr != null)
        {
            JsonArray copy = new JsonArray();
            foreach (JsonNode item in arr)
            {
                JsonNode filled = Fill(item, values);
                JsonObject each = item as JsonObject;
                if (each == null || each["$each"] == null) { copy.Add(filled); continue; }
                JsonArray items = (JsonArray)filled;
                while (items.Count > 0) { JsonNode one = items[0]; items.RemoveAt(0); copy.Add(one); }
            }
            return copy;
        }
        string text;
        if (node is JsonValue && ((JsonValue)node).TryGetValue(out text) && text.Contains("{{"))
            return JsonValue.Create(Resolve(text, values));
        return node == null ? null : node.DeepClone();
    }
}
