// Starts the game server stand-in: `dotnet run --project stubs/GameServer [-- --port N]` (default 18080),
// answering on 127.0.0.1 until it is stopped.
using System;
using System.IO;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = GameServer.DefaultPort;
        for (int i = 0; i < args.Length; i++)
            if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
        using (GameServer server = new GameServer(port, Path.Combine(AppContext.BaseDirectory, "data")))
        {
            server.Start();
            Console.WriteLine("[server] listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }
}
