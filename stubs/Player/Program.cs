// The start: `dotnet run --project stubs/Player [-- --data DIR] [--quiet] [--test]`. Frames run in real time
// while no command is waiting (one frame of simulated time per frame step); each command line runs at once.
// With --test (for a program driving the player) frames run only on commands, and each command's output ends
// with a line "@@end".
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataDir = "run-data";
        bool test = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
            else if (args[i] == "--quiet") Debug.Verbose = false;
            else if (args[i] == "--test") test = true;
        }
        PlayerHost.Boot(dataDir);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        int stepMs = (int)(Engine.FrameStep * 1000);
        while (!Application.isQuitting)
        {
            string line;
            if (lines.TryTake(out line, test ? Timeout.Infinite : stepMs))
            {
                string output = PlayerHost.Execute(line);
                if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
                if (test) Console.WriteLine("@@end");
            }
            else if (lines.IsCompleted) Application.Quit();
            else Engine.Step();
        }
        return 0;
    }
}
