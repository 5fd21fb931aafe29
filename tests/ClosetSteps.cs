// Steps for jobs 12-14: a new guest on MyRoom (StartSteps), and the closet, remake and album screens reached from there as the game
// leads (MyRoom's closet and album buttons, the closet's remake button), their first-visit guides closed.
using Xunit;

public static class ClosetSteps
{
    public const string Rows = "_tableManager/_clippedView/ClothesListItem(Clone)";
    /// <summary>A closet row to tap: "#N" the Nth.</summary>
    public const string ClosetRow = "_table/_tableManager/_clippedView/ClothesListItem(Clone)#";

    /// <summary>A new guest logged in, on MyRoom (StartSteps).</summary>
    public static void ToMyRoom(Game game)
    {
        StartSteps.ToMyRoom(game);
    }

    /// <summary>From MyRoom's closet button to the closet's list of hairs (its first tab).</summary>
    public static Screen ToCloset(Game game)
    {
        ToMyRoom(game);
        game.Do("tap MyRoom/MyRoom OnButtonClick Closet");
        game.RunUntil(s => s.Has("MyClothes/_table/" + Rows), 10f, "the closet's items");
        if (game.Show().Has("TutorialCloset(Clone)")) game.Do("tap TutorialCloset(Clone)");
        return game.Show();
    }

    /// <summary>From the closet's remake button to the remake screen's list of hairs.</summary>
    public static Screen ToRemake(Game game)
    {
        ToCloset(game);
        game.Do("tap MyClothes OnRemake");
        game.RunUntil(s => s.Has("Remake/_itemTable/" + Rows), 10f, "the items to remake");
        if (game.Show().Has("TutorialReform(Clone)")) game.Do("tap TutorialReform(Clone)");
        return game.Show();
    }

    /// <summary>From MyRoom's album button to the album.</summary>
    public static void ToAlbum(Game game)
    {
        ToMyRoom(game);
        game.Do("tap MyRoom/MyRoom OnButtonClick Album");
        game.RunUntil(s => s.Has("Album/_tabController/Steal"), 10f, "the album");
    }

    /// <summary>An avatar item's name in the avatar item table (Resources/Xml/t_avatar_item, keyed by item_id).</summary>
    public static string ItemName(string itemId)
    {
        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Xml", "t_avatar_item.xml"));
        foreach (System.Xml.Linq.XElement row in doc.Root.Elements("row"))
            if ((string)row.Element("item_id") == itemId) return (string)row.Element("name");
        return null;
    }

    /// <summary>The names the rows under an object (the first of that name, e.g. "_itemTable") show, in order.</summary>
    public static string[] Names(Screen screen, string list)
    {
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        foreach (string[] row in RowsOf(screen, list))
            foreach (string line in row)
                if (line.StartsWith("label_name \"")) names.Add(line.Substring(12, line.IndexOf("\" [") - 12));
        return names.ToArray();
    }

    /// <summary>True when the Nth row (from 1) under that object shows a part of that name (e.g. "sprite_frameOn").</summary>
    public static bool RowShows(Screen screen, string list, int n, string part)
    {
        System.Collections.Generic.List<string[]> rows = RowsOf(screen, list);
        if (n > rows.Count) return false;
        foreach (string line in rows[n - 1]) if (line == part || line.StartsWith(part + " ")) return true;
        return false;
    }

    // the lines (trimmed) of each list row under the first object of that name
    static System.Collections.Generic.List<string[]> RowsOf(Screen screen, string list)
    {
        System.Collections.Generic.List<string[]> rows = new System.Collections.Generic.List<string[]>();
        System.Collections.Generic.List<string> row = null;
        int depth = -1, rowDepth = -1;
        foreach (string line in screen.Text.Split('\n'))
        {
            int d = line.Length - line.TrimStart(' ').Length;
            string text = line.Trim();
            if (depth < 0) { if (text.StartsWith(list + " ")) depth = d; continue; }
            if (text.Length == 0 || d <= depth) break;
            if (text.StartsWith("ClothesListItem(Clone) ") || text.StartsWith("RemakeListItem(Clone) "))
            {
                rowDepth = d;
                rows.Add((row = new System.Collections.Generic.List<string>()).ToArray());
                continue;
            }
            if (row != null && d > rowDepth) { row.Add(text); rows[rows.Count - 1] = row.ToArray(); }
            else row = null;
        }
        return rows;
    }
}
