// Stand-in for Unity's device services (Handheld, SystemInfo, Caching): no movie plays, nothing vibrates, and
// the system named is the one the player runs on.
using System;

namespace UnityEngine
{
    public static class Handheld
    {
        /// <summary>No movie is shown; the call returns at once, as a movie the user cancels.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path);
            return true;
        }
        public static void Vibrate() { }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
    }

    public static class Caching
    {
        /// <summary>Nothing is cached by the engine here, so the cache is always ready.</summary>
        public static bool ready { get { return true; } }
    }
}
