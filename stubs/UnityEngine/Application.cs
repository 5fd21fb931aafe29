// Stand-in for Unity's Application: scene loading through Engine, the data folders under the folder the run
// chooses (DataRoot), the platform the player plays (a setting), and Quit, which the player ends its run on.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string _dataRoot = Path.Combine(Path.GetTempPath(), "unity-standin");
        /// <summary>The folder under which the persistent and cache folders lie; set by the player.</summary>
        public static string DataRoot
        {
            get { return _dataRoot; }
            set { _dataRoot = value; PlayerPrefs.Reload(); }
        }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isQuitting;
        public static string loadedLevelName = string.Empty;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string version = "1.0";
        public static string bundleIdentifier = string.Empty;
        public static SystemLanguage systemLanguage = SystemLanguage.Korean;

        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        public static string dataPath { get { return Dir("data"); } }
        public static string streamingAssetsPath { get { return Dir("streaming"); } }
        static string Dir(string sub)
        {
            string d = Path.Combine(_dataRoot, sub);
            Directory.CreateDirectory(d);
            return d;
        }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name); }
        public static void Quit()
        {
            isQuitting = true;
            PlayerPrefs.Save();
            Debug.Log("Application.Quit");
        }
        /// <summary>Called with each address the game asks to open; set by the player.</summary>
        public static Action<string> URLOpened;
        /// <summary>Nothing is opened; the address is handed to URLOpened, or logged.</summary>
        public static void OpenURL(string url)
        {
            if (URLOpened != null) URLOpened(url);
            else Debug.Log("OpenURL: " + url);
        }
        /// <summary>Writes a blank PNG under the persistent folder, as the screen is not drawn.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, Unknown = 42 }
}
