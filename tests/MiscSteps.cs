// Steps for jobs 27-30: a new guest on MyRoom (StartSteps), and the mailbox, the settings and the notices reached from
// MyRoom's buttons as the game leads there.
using System;
using System.IO;
using System.Xml.Linq;

public static class MiscSteps
{
    public const string Present = "MailBox/_tableManager/_clippedView/PresentListItem(Clone)";

    /// <summary>MyRoom's present button: the mailbox with its presents listed (or its empty mark).</summary>
    public static Screen ToMailbox(Game game)
    {
        game.Do("tap MyRoom/MyRoom OnButtonClick Present");
        return game.RunUntil(s => game.Scene == "MailBox" && (s.Has(Present) || s.Has("MailBox/_objNoList")), 10f, "the presents");
    }

    /// <summary>MyRoom's setting button: the Setting scene with its settings screen.</summary>
    public static Screen ToSetting(Game game)
    {
        game.Do("tap MyRoom/MyRoom OnButtonClick Setting");
        return game.RunUntil(s => game.Scene == "Setting" && s.Label("SettingMain(Clone)/_labelName") != null, 10f, "the settings");
    }

    /// <summary>A popup's question or message answered with the given button (OnYes, OnNo, OnOk); returns the text it
    /// showed.</summary>
    public static string Answer(Game game, string button)
    {
        Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the popup");
        string message = screen.Label("Popup(Clone)/lbMessage");
        game.Do("tap Popup(Clone) " + button);
        game.Do("wait 0.5");
        return message;
    }

    /// <summary>The lines the player printed that start with the given mark ("[webview] ", "[open] ").</summary>
    public static string[] Printed(Game game, string mark)
    {
        System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
        foreach (string line in game.Log.ToString().Split('\n')) if (line.StartsWith(mark)) found.Add(line.Substring(mark.Length));
        return found.ToArray();
    }

    /// <summary>A column of a row of a help table (t_help, t_faq), by its index_id.</summary>
    public static string HelpRow(string table, string index, string column)
    {
        XDocument doc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", table + ".xml"));
        foreach (XElement row in doc.Descendants("row"))
            if ((string)row.Element("index_id") == index) return (string)row.Element(column);
        return null;
    }

    /// <summary>A PlayerPrefs value as the game saved it, under the key the game encodes (csAssistFunc).</summary>
    public static string SavedSetting(Game game, string key)
    {
        string json = File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json"));
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(json))
        {
            System.Text.Json.JsonElement value;
            return doc.RootElement.TryGetProperty(csAssistFunc.EncriptString(key), out value) ? value.ToString() : null;
        }
    }
}
