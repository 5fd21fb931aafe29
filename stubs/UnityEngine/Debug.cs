// Stand-in for Unity's Debug: the log goes to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>When false, Log and LogWarning print nothing (errors always print).</summary>
        public static bool Verbose = true;
        /// <summary>
        /// Always true here; Unity gives false in a release player.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { if (Verbose) Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { if (Verbose) Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        /// <summary>
        /// Does nothing here; in Unity it pauses the editor.
        /// </summary>
        public static void Break() { }
    }
}
