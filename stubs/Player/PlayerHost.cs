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
        Engine.Reset();
        Application.isQuitting = false;
        Application.DataRoot = Path.GetFullPath(dataDir);
        Resources.Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        Resources.PrefabTags.Clear();
        foreach (KeyValuePair<string, string> kv in SceneTable.PrefabTags) Resources.PrefabTags[kv.Key] = kv.Value;
        Engine.SceneBuilder = SceneTable.Build;
        Engine.SceneLoaded = name => Console.WriteLine("[scene] " + name);
        WWW.Completed = (w, status) => Console.WriteLine("[net] " + new Uri(w.url).AbsolutePath + " -> HTTP " + status + ReplyCode(w));
        Engine.LoadScene(FirstScene);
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
                GameObject go = GameObject.Find(words[1]);
                if (go == null) return "no object " + words[1];
                go.SendMessage(words.Length > 2 ? words[2] : "OnClick", words.Length > 3 ? Value(words[3]) : null, SendMessageOptions.DontRequireReceiver);
                Engine.Step();
                return string.Empty;
            }
            case "type":
            {
                if (parts.Length < 2) return "usage: type OBJECT TEXT";
                GameObject go = GameObject.Find(parts[1]);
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
        return "commands: show | type OBJECT TEXT | tap OBJECT [METHOD [VALUE]] | wait SECONDS | quit";
    }

    static object Value(string word)
    {
        bool b; int i; float f;
        if (bool.TryParse(word, out b)) return b;
        if (int.TryParse(word, out i)) return i;
        if (float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) return f;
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
