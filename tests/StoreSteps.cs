// Steps for jobs 15-17: a new guest on MyRoom (StartSteps), then MyRoom's item button to the store, as the game
// leads there, and what the store's lists, the top bar and the popups show.
using System.Collections.Generic;

public static class StoreSteps
{
    /// <summary>The rows of the store's avatar items of the chosen kind; "#N" taps the Nth.</summary>
    public const string Items = "_fashion_table/_tableManager/_clippedView/StoreListItem(Clone)";
    /// <summary>The rows of the item sets on sale, under the items screen.</summary>
    public const string Sets = "_setStoreTable/_tableManager/_clippedView/StoreListItem(Clone)";
    public const string Coin = "StoreMain/TOPBAR(Clone)/_labelCoin";
    public const string Message = "Popup(Clone)/lbMessage";

    /// <summary>A new guest logged in on MyRoom, then MyRoom's item button: the store with its hairs listed.</summary>
    public static Screen ToStore(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap MyRoom/MyRoom OnButtonClick Item");
        game.RunUntil(s => Rows(s, Items).Count > 0 && Rows(s, Sets).Count > 0, 10f, "the store's items and sets");
        game.Do("wait 0.5");
        return game.Show();
    }

    /// <summary>The store's kind tab (HM, FA, DR, SH, MO, AC, MA, ITEM, SET) tapped.</summary>
    public static Screen Tab(Game game, string kind)
    {
        game.Do("tap tab" + kind);
        game.Do("wait 0.5");
        return game.Show();
    }

    /// <summary>Each row of a list (the path's last part under the first object holding the path's other parts, each
    /// part under the one before), as its parts' names to the texts they show (empty for a part with none).</summary>
    public static List<Dictionary<string, string>> Rows(Screen screen, string rows)
    {
        string[] path = rows.Split('/');
        List<int> matched = new List<int>();  // the depths of the path's parts found so far
        List<Dictionary<string, string>> found = new List<Dictionary<string, string>>();
        Dictionary<string, string> current = null;
        int rowDepth = -1;
        foreach (string line in screen.Text.Split('\n'))
        {
            string text = line.Trim();
            if (text.Length == 0) continue;
            int depth = line.Length - line.TrimStart(' ').Length;
            string name = text.Split(' ')[0];
            if (matched.Count == path.Length - 1)
            {
                if (depth <= matched[matched.Count - 1]) break;
                if (name == path[path.Length - 1] && (rowDepth < 0 || depth == rowDepth)) { rowDepth = depth; found.Add(current = new Dictionary<string, string>()); continue; }
                if (current == null) continue;
                int q = text.IndexOf(" \"");
                current[name] = q < 0 ? string.Empty : text.Substring(q + 2, text.IndexOf("\" [", q) - q - 2);
                continue;
            }
            while (matched.Count > 0 && depth <= matched[matched.Count - 1]) matched.RemoveAt(matched.Count - 1);
            if (name == path[matched.Count]) matched.Add(depth);
        }
        return found;
    }

    /// <summary>The names the rows of a list show, in order.</summary>
    public static List<string> Names(Screen screen, string rows)
    {
        List<string> names = new List<string>();
        foreach (Dictionary<string, string> row in Rows(screen, rows)) names.Add(row["label_name"]);
        return names;
    }

    /// <summary>The price a row asks: the sale price after "> " where it is marked down.</summary>
    public static int Price(Dictionary<string, string> row)
    {
        string text = row["label_price"];
        return int.Parse(text.Substring(text.LastIndexOf(' ') + 1));
    }

    public static int Coins(Screen screen) { return int.Parse(screen.Label(Coin)); }

    public static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>A column of the row of a game table (Resources/Xml) whose key column holds that key.</summary>
    public static string Row(string table, string keyColumn, string key, string column)
    {
        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Xml", table + ".xml"));
        foreach (System.Xml.Linq.XElement row in doc.Root.Elements("row"))
            if ((string)row.Element(keyColumn) == key) return (string)row.Element(column);
        return null;
    }
}
