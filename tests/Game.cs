// Test helper: starts the program as a person does — the server stand-in on a free loopback port (or none),
// and the player as its own process — then types the player's commands and reads what it prints. Game.InProcess()
// runs the player inside the test's process instead, for the one test that must itself answer in the place of
// an outside service no command reaches (the billing service's answer that a purchase was paid).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public readonly GameServer Server;
    public readonly string DataDir;
    /// <summary>The scenes loaded, in order.</summary>
    public readonly List<string> Scenes = new List<string>();
    /// <summary>Everything the player printed.</summary>
    public readonly StringBuilder Log = new StringBuilder();
    /// <summary>The player's settings (environment variables) from its next start on, e.g. GAME_KOR_VER.</summary>
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
    Process player;
    readonly string serverUrl;
    readonly bool inProcess;
    readonly string serverData;

    public Game() : this(true) { }

    public Game(bool withServer) : this(withServer, false) { }

    /// <summary>The player booted in this process (PlayerHost), on a server of its own; one at a time.</summary>
    public static Game InProcess() { return new Game(true, true); }

    Game(bool withServer, bool inProcess)
    {
        this.inProcess = inProcess;
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        if (withServer) Server = GameServer.StartOnFreePort();
        serverUrl = withServer ? Server.Url : "http://127.0.0.1:" + FreePort();
        StartPlayer();
    }

    /// <summary>The game on a server of its own answering from a copy of the server's data that the test changes first
    /// (a server whose new players have not played the tutorial yet).</summary>
    public Game(Action<string> changeData)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        serverData = DataDir + "-server";
        string from = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(serverData, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        changeData(serverData);
        Server = new GameServer(FreePort(), serverData);
        Server.Start();
        serverUrl = Server.Url;
        StartPlayer();
    }

    /// <summary>Another phone: a second player, on a fresh data folder of its own, playing on the server of a game
    /// already running, as two people play at once (a club's leader and a fan).</summary>
    public Game(Game sameServer)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        serverUrl = sameServer.serverUrl;
        StartPlayer();
    }

    /// <summary>Quits the player and starts it again on the same server, as a person relaunches the app: on the
    /// same data folder, or on an emptied one (a fresh install, as on another phone).</summary>
    public void Restart(bool freshInstall = false)
    {
        Quit();
        if (freshInstall) try { Directory.Delete(DataDir, true); } catch (IOException) { }
        Scenes.Clear();
        StartPlayer();
    }

    void StartPlayer()
    {
        if (inProcess)
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
            UnityEngine.Debug.Verbose = false;
            Take(Captured(() => { PlayerHost.Boot(DataDir); return string.Empty; }));
            return;
        }
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8,
        };
        foreach (string arg in new[] { "exec", Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", DataDir, "--quiet", "--test" })
            start.ArgumentList.Add(arg);
        start.Environment["GAME_SERVER_URL"] = serverUrl;
        foreach (KeyValuePair<string, string> setting in Settings) start.Environment[setting.Key] = setting.Value;
        player = Process.Start(start);
        Do("wait 0");
    }

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public string Scene { get { return Scenes.Count == 0 ? string.Empty : Scenes[Scenes.Count - 1]; } }

    /// <summary>The game's exceptions the player logged.</summary>
    public List<string> Exceptions
    {
        get
        {
            List<string> found = new List<string>();
            foreach (string line in Log.ToString().Split('\n')) if (line.StartsWith("Exception: ")) found.Add(line);
            return found;
        }
    }

    /// <summary>Types one command and returns what the player printed for it.</summary>
    public string Do(string command)
    {
        if (inProcess) return Take(Captured(() => PlayerHost.Execute(command)));
        player.StandardInput.WriteLine(command);
        player.StandardInput.Flush();
        StringBuilder output = new StringBuilder();
        string line;
        while ((line = player.StandardOutput.ReadLine()) != null && line != "@@end")
        {
            output.Append(line).Append('\n');
            Log.Append(line).Append('\n');
            if (line.StartsWith("[scene] ")) Scenes.Add(line.Substring(8));
        }
        return output.ToString();
    }

    // what the in-process player printed while running one command, and what the command returned
    static string Captured(Func<string> run)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        string returned;
        try { returned = run(); }
        finally { Console.SetOut(console); }
        return printed.ToString() + (returned.Length == 0 || returned.EndsWith("\n") ? returned : returned + "\n");
    }

    string Take(string output)
    {
        foreach (string line in output.Split('\n'))
        {
            if (line.Length == 0) continue;
            Log.Append(line).Append('\n');
            if (line.StartsWith("[scene] ")) Scenes.Add(line.Substring(8));
        }
        return output;
    }

    /// <summary>Runs the game until what `show` prints passes the check, failing after the simulated seconds.</summary>
    public Screen RunUntil(Func<Screen, bool> condition, float seconds, string what)
    {
        Screen screen = Show();
        for (float t = 0; t < seconds && !condition(screen); t += 0.25f)
        {
            Do("wait 0.25");
            screen = Show();
        }
        Assert.True(condition(screen), "timed out waiting for " + what + " in scene " + Scene
            + (Exceptions.Count > 0 ? "; " + Exceptions[0] : string.Empty) + "\n" + screen.Text);
        return screen;
    }

    public Screen RunUntilScene(string scene, float seconds)
    {
        return RunUntil(s => Scene == scene, seconds, "scene " + scene);
    }

    public Screen Show() { return new Screen(Do("show")); }

    void Quit()
    {
        if (inProcess)
        {
            PlayerHost.Execute("quit");
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            return;
        }
        try
        {
            player.StandardInput.WriteLine("quit");
            player.StandardInput.Close();
            if (!player.WaitForExit(10000)) player.Kill(true);
        }
        catch (InvalidOperationException) { }
    }

    public void Dispose()
    {
        Quit();
        if (Server != null) Server.Dispose();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
        if (serverData != null) try { Directory.Delete(serverData, true); } catch (IOException) { }
    }
}

/// <summary>What `show` printed: the live objects, indented under their parents, with their texts.</summary>
public sealed class Screen
{
    public readonly string Text;
    readonly List<Entry> entries = new List<Entry>();

    class Entry { public int Depth; public string Name; public string Label; public string Line; }

    public Screen(string text)
    {
        Text = text;
        foreach (string line in text.Split('\n'))
        {
            if (line.Trim().Length == 0) continue;
            int depth = (line.Length - line.TrimStart(' ').Length) / 2;
            string rest = line.Trim();
            int cut = rest.IndexOf(' ');
            Entry e = new Entry { Depth = depth, Name = cut < 0 ? rest : rest.Substring(0, cut), Line = rest };
            int q = rest.IndexOf(" \"");
            if (q >= 0)
            {
                int end = rest.IndexOf("\" [", q + 2);
                if (end < 0) end = rest.LastIndexOf('"');
                e.Label = rest.Substring(q + 2, end - q - 2);
            }
            entries.Add(e);
        }
    }

    /// <summary>True when an object of that path ("A/B": B under A, at any depth below it) is shown.</summary>
    public bool Has(string path) { return Find(path) != null; }

    /// <summary>The text shown on the object at that path, or null.</summary>
    public string Label(string path)
    {
        Entry e = Find(path);
        return e == null ? null : e.Label;
    }

    Entry Find(string path)
    {
        string[] parts = path.Split('/');
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i].Name != parts[0]) continue;
            Entry found = Match(i, parts, 1);
            if (found != null) return found;
        }
        return null;
    }

    Entry Match(int at, string[] parts, int next)
    {
        if (next == parts.Length) return entries[at];
        int depth = entries[at].Depth;
        for (int i = at + 1; i < entries.Count && entries[i].Depth > depth; i++)
        {
            if (entries[i].Name != parts[next]) continue;
            Entry found = Match(i, parts, next + 1);
            if (found != null) return found;
        }
        return null;
    }
}

/// <summary>Texts of the game's own tables (Resources/Xml), read as the tables hold them.</summary>
public static class Tables
{
    public static string LoadingText(string key) { return Row("t_loading_text", key, "text"); }

    public static string Row(string table, string key, string column)
    {
        System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", table + ".xml"));
        foreach (System.Xml.Linq.XElement row in doc.Descendants())
            if ((string)row.Element("key") == key) return (string)row.Element(column);
        return null;
    }
}
