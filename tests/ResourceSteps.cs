// Steps for job 6: the game set to download its resources (GAME_LOAD_RESOURCE=0), the resource file the server
// stand-in serves for it, and a guest log-in, which passes through ResourcesDownload.
using System;
using System.Collections.Generic;
using System.IO;

public static class ResourceSteps
{
    /// <summary>The file the server's lastFiles reply names ({{$url}}/files/Xml.zip), in its data folder.</summary>
    public static readonly string ServedZip = Path.Combine(AppContext.BaseDirectory, "data", "files", "Xml.zip");

    /// <summary>A game that downloads its tables instead of loading them from Resources/.</summary>
    public static Game StartDownloading()
    {
        Environment.SetEnvironmentVariable("GAME_LOAD_RESOURCE", "0");
        try { return new Game(); }
        finally { Environment.SetEnvironmentVariable("GAME_LOAD_RESOURCE", null); }
    }

    /// <summary>The server's resource file, as its build packs it from Resources/Xml, served again after StopServing.</summary>
    public static void ServeTables()
    {
        if (File.Exists(ServedZip + ".off")) File.Move(ServedZip + ".off", ServedZip, true);
    }

    /// <summary>The server's resource file put aside, so that the server answers it with 404.</summary>
    public static void StopServing()
    {
        if (File.Exists(ServedZip)) File.Move(ServedZip, ServedZip + ".off", true);
    }

    /// <summary>From the start, accepts the terms and logs in as a guest; the game then moves to ResourcesDownload.</summary>
    public static void GuestLogIn(Game game)
    {
        game.RunUntil(s => s.Has("CheckTermPop(Clone)"), 30f, "the terms popup");
        game.Do("tap CheckTermPop(Clone) OnActivateTerm true");
        game.Do("tap CheckTermPop(Clone) OnActivatePrivacy true");
        game.Do("tap CheckTermPop(Clone) OnOk");
        game.Do("tap Login OnGuestLogin");
        game.Do("tap Popup(Clone) OnYes");
    }

    /// <summary>Runs a frame at a time until the game is back on Login (or the seconds run out), and returns
    /// each progress text that ResourcesDownload showed on the way.</summary>
    public static List<string> ProgressShown(Game game, float seconds)
    {
        List<string> shown = new List<string>();
        for (float t = 0; t < seconds && !(game.Scene == "Login" && game.Scenes.Contains("ResourcesDownload")); t += 0.05f)
        {
            game.Do("wait 0.05");
            string text = game.Show().Label("ResourcesDownload/_labelDownloadProg");
            if (text != null && (shown.Count == 0 || shown[shown.Count - 1] != text)) shown.Add(text);
        }
        return shown;
    }

    public static int Requests(Game game, string line)
    {
        int n = 0;
        foreach (string l in game.Log.ToString().Split('\n')) if (l.StartsWith("[net] " + line)) n++;
        return n;
    }
}
