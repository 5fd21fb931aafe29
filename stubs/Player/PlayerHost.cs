// The start: plays the part of the Unity player. It builds the first scene, runs frames, and takes a person's
// commands in place of the touch screen: show, type OBJECT TEXT, tap OBJECT [METHOD [VALUE]], wait SECONDS, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class PlayerHost
{
    public const string FirstScene = "Miretra";

    /// <summary>Sets the engine up as the player does and loads the first scene.</summary>
    public static void Boot(string dataDir)
    {
        // Mono, which the Unity player ran on, held the code-page encodings (csLogin counts "euc-kr" bytes)
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        Engine.Reset();
        Application.isQuitting = false;
        Application.DataRoot = Path.GetFullPath(dataDir);
        Resources.Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        Resources.PrefabTags.Clear();
        foreach (KeyValuePair<string, string> kv in SceneTable.PrefabTags) Resources.PrefabTags[kv.Key] = kv.Value;
        Resources.PrefabScripts.Clear();
        foreach (KeyValuePair<string, string[]> kv in SceneTable.PrefabScripts) Resources.PrefabScripts[kv.Key] = kv.Value;
        Placeholders.ArrayLengths.Clear();
        foreach (KeyValuePair<string, int> kv in SceneTable.ArrayLengths) Placeholders.ArrayLengths[kv.Key] = kv.Value;
        Placeholders.Elements.Clear();
        foreach (KeyValuePair<string, string[]> kv in SceneTable.Elements) Placeholders.Elements[kv.Key] = kv.Value;
        Placeholders.Refs.Clear();
        foreach (KeyValuePair<string, string> kv in SceneTable.Refs) Placeholders.Refs[kv.Key] = kv.Value;
        Placeholders.Unset.Clear();
        foreach (string field in SceneTable.Unset) Placeholders.Unset.Add(field);
        Placeholders.Children.Clear();
        foreach (KeyValuePair<string, string[]> kv in SceneTable.Children) Placeholders.Children[kv.Key] = kv.Value;
        iTweenEvent.Completions.Clear();
        foreach (KeyValuePair<string, string> kv in SceneTable.TweenCompletions) iTweenEvent.Completions[kv.Key] = kv.Value;
        Engine.SceneBuilder = SceneTable.Build;
        Engine.SceneLoaded = name => Console.WriteLine("[scene] " + name);
        Application.URLOpened = url => Console.WriteLine("[open] " + url);
        UniWebView.Loaded = url => Console.WriteLine("[webview] " + url);
        WWW.Completed = (w, status) => Console.WriteLine("[net] " + UrlPath(w.url) + " -> HTTP " + status + ReplyCode(w));
        Engine.LoadScene(FirstScene);
    }

    // the path of an address; an address that is none (an image the reply left empty) as it is
    static string UrlPath(string url)
    {
        Uri uri;
        return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.AbsolutePath : "\"" + url + "\"";
    }

    // the reply's res_code, read with the protocol's own decoding
    static string ReplyCode(WWW w)
    {
        try
        {
            string text = csFileManager.DecriptString(Encoding.Default.GetString(w.bytes));
            using (JsonDocument doc = JsonDocument.Parse(text))
                return ", res_code " + doc.RootElement.GetProperty("res_code");
        }
        catch (Exception) { return string.Empty; }
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return string.Empty;
        switch (parts[0])
        {
            case "show":
                return Show();
            case "wait":
                float seconds;
                if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    return "usage: wait SECONDS";
                Engine.RunSeconds(seconds);
                return string.Empty;
            case "tap":
            {
                // tap OBJECT [METHOD [VALUE]]: a button sends its method; a checkbox or slider also its value
                string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2) return "usage: tap OBJECT [METHOD [VALUE]]";
                GameObject go = Find(words[1]);
                if (go == null) return "no object " + words[1];
                string method = words.Length > 2 ? words[2] : "OnClick";
                if (IsBillingAnswer(go, method)) return method + " is the billing service's answer; no touch reaches it";
                go.SendMessage(method, words.Length > 3 ? Value(go, method, words[3]) : null, SendMessageOptions.DontRequireReceiver);
                Engine.Step();
                return string.Empty;
            }
            case "type":
            {
                if (parts.Length < 2) return "usage: type OBJECT TEXT";
                GameObject go = Find(parts[1]);
                if (go == null) return "no object " + parts[1];
                Component input = go.GetComponent("UIInput");
                if (input == null) return parts[1] + " has no input";
                input.GetType().GetProperty("text").SetValue(input, parts.Length > 2 ? parts[2] : string.Empty);
                Engine.Step();
                return string.Empty;
            }
            case "quit":
                Application.Quit();
                return string.Empty;
        }
        return "commands: show | type OBJECT TEXT | tap OBJECT [METHOD [VALUE]] | wait SECONDS | quit (OBJECT#N: the Nth of that name)";
    }

    // an object as GameObject.Find finds it; "NAME#N" is the Nth active object of that name (or path), in the order
    // they were made, which is the order `show` lists the rows of a list
    static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), n;
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) return GameObject.Find(name);
        string[] path = name.Substring(0, hash).TrimStart('/').Split('/');
        foreach (GameObject go in Engine.LiveObjects())
        {
            if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
            Transform t = go.transform;
            bool ok = true;
            for (int i = path.Length - 2; i >= 0 && ok; i--)
            {
                t = t.parent;
                ok = t != null && t.name == path[i];
            }
            if (ok && --n == 0) return go;
        }
        return null;
    }

    // the billing managers' methods are what the store's billing service calls back (paid, failed, cancelled): a person
    // taps none of them, so no command can make a purchase paid
    static bool IsBillingAnswer(GameObject go, string method)
    {
        foreach (Component c in go.GetComponents<Component>())
            if ((c is csPurchaseManager || c is csGoogleIABMGR || c is csNIAManager)
                && Array.Exists(c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == method))
                return true;
        return false;
    }

    // the word as the type of the method's one parameter (a bool, a number, an enum name, a string)
    static object Value(GameObject go, string method, string word)
    {
        foreach (Component c in go.GetComponents<Component>())
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length != 1) continue;
                    Type type = ps[0].ParameterType;
                    return type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
                }
        return word;
    }

    /// <summary>The live objects, indented under their parents, with their scripts and each text they show.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Engine.LiveObjects())
            if (go.transform.parent == null && go.activeInHierarchy) Describe(go, 0, sb);
        return sb.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(go.name);
        List<string> scripts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            scripts.Add(c.GetType().Name);
            // an audio source shows the clip it was given, whether it plays, and at what volume
            AudioSource audio = c as AudioSource;
            if (audio != null && audio.clip != null)
                sb.Append(" \"").Append(audio.clip.name).Append(audio.isPlaying ? " playing" : " stopped").Append(" at ")
                    .Append(audio.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append('"');
            PropertyInfo text = c.GetType().GetProperty("text", typeof(string));
            if (text != null && text.CanRead)
            {
                string value = (string)text.GetValue(c);
                if (!string.IsNullOrEmpty(value)) sb.Append(" \"").Append(value.Replace("\n", "\\n")).Append('"');
            }
        }
        if (scripts.Count > 0) sb.Append(" [").Append(string.Join(", ", scripts)).Append(']');
        if (go.tag != "Untagged") sb.Append(" #").Append(go.tag);
        sb.Append('\n');
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, sb);
    }
}
