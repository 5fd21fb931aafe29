// Stand-in for Unity's AssetBundle: the engine's own container format is not read; a bundle made from any
// bytes hands out a blank placeholder of the type asked for, named as asked.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundleCreateRequest { bundle = CreateFromMemoryImmediate(binary) };
        }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return binary == null ? null : new AssetBundle(); }
        public static AssetBundle CreateFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { name = path } : null; }
        public Object Load(string name) { return Load(name, typeof(Texture2D)); }
        public Object Load(string name, Type type) { return Placeholders.Asset(type == typeof(Texture) ? typeof(Texture2D) : type, name); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public sealed class AssetBundleCreateRequest : YieldInstruction
    {
        internal AssetBundle bundle;
        public AssetBundle assetBundle { get { return bundle; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
}
