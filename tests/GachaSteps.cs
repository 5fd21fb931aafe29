// Steps for jobs 18-19: a new guest on MyRoom (StartSteps), the gacha and collection screens reached from MyRoom's
// buttons, and a draw played through the Animation scene back to the gacha.
using Xunit;

public static class GachaSteps
{
    /// <summary>From MyRoom's gacha button to the gacha top with its ticket and point counts.</summary>
    public static Screen ToGachaTop(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
        return game.RunUntil(s => game.Scene == "Gacha" && s.Label("GachaTop(Clone)/_labelGachaPoint") != null, 10f, "the gacha top");
    }

    /// <summary>From MyRoom's collect button to the collection exchange list.</summary>
    public static Screen ToCollect(Game game)
    {
        Screen room = StartSteps.ToMyRoom(game);
        Assert.True(room.Has("MyRoom/MyRoom/_objCollect"), "MyRoom shows the collect button while the collection is on");
        game.Do("tap MyRoom/MyRoom OnButtonClick Collect");
        return game.RunUntil(s => game.Scene == "Collect" && s.Label("CollectMain/Item01/_labelNeedCnt") != null, 10f, "the collection items");
    }

    /// <summary>The draw's question answered with the given button: the draw request, the Animation scene, its overlay
    /// (the first character's) skipped, and the gacha again.</summary>
    public static Screen Draw(Game game, string answer)
    {
        game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the draw's question");
        game.Do("tap Popup(Clone) " + answer);
        game.RunUntil(s => game.Scene == "Animation" && s.Has("AniGacha1-3(Clone)"), 10f, "the draw's animation");
        game.Do("tap AniGacha1-3(Clone) OnSkip");
        return game.RunUntilScene("Gacha", 10f);
    }

    /// <summary>The number of requests the player sent to a path, as it logged them.</summary>
    public static int Requests(Game game, string path)
    {
        int n = 0;
        foreach (string line in game.Log.ToString().Split('\n')) if (line.StartsWith("[net] " + path + " ")) n++;
        return n;
    }

    public static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>A column of a row of a game table, the row found by its key column (t_avatar_item and t_collect_items
    /// by item_id, t_sales by sale_id).</summary>
    public static string Column(string table, string keyColumn, string key, string column)
    {
        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Xml", table + ".xml"));
        foreach (System.Xml.Linq.XElement row in doc.Root.Elements("row"))
            if ((string)row.Element(keyColumn) == key) return (string)row.Element(column);
        return null;
    }
}
