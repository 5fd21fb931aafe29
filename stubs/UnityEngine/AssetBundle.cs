// Stand-in for Unity's AssetBundle: the engine's own format is not read; a bundle is a plain container of
// named files (a zip). Load hands out the file of that name (any extension) as the type asked for: a TextAsset
// with its bytes, a Texture2D read from its image, any other type as a blank placeholder; an untyped Load takes
// the type from the extension. Bytes or a file that hold no such container make no bundle, as bad data makes
// none in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] soundExtensions = { ".wav", ".ogg", ".mp3" };
        // file name without extension -> (extension, bytes)
        readonly Dictionary<string, KeyValuePair<string, byte[]>> files = new Dictionary<string, KeyValuePair<string, byte[]>>();

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundleCreateRequest { bundle = CreateFromMemoryImmediate(binary) };
        }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            if (binary == null) return null;
            AssetBundle bundle = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.Name.Length == 0) continue;
                        using (Stream s = entry.Open())
                        using (MemoryStream m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            bundle.files[Path.GetFileNameWithoutExtension(entry.Name)] = new KeyValuePair<string, byte[]>(Path.GetExtension(entry.Name).ToLowerInvariant(), m.ToArray());
                        }
                    }
            }
            catch (InvalidDataException) { return null; }
            return bundle;
        }
        public static AssetBundle CreateFromFile(string path)
        {
            AssetBundle bundle = File.Exists(path) ? CreateFromMemoryImmediate(File.ReadAllBytes(path)) : null;
            if (bundle != null) bundle.name = path;
            return bundle;
        }
        public Object Load(string name) { return Load(name, null); }
        public Object Load(string name, Type type)
        {
            KeyValuePair<string, byte[]> file;
            if (name == null || !files.TryGetValue(name, out file)) return null;
            if (type == null || type == typeof(Object))
            {
                if (Array.IndexOf(imageExtensions, file.Key) >= 0) type = typeof(Texture2D);
                else if (Array.IndexOf(soundExtensions, file.Key) >= 0) type = typeof(AudioClip);
                else type = typeof(TextAsset);
            }
            if (type == typeof(TextAsset)) return new TextAsset(file.Value) { name = name };
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                Texture2D tex = new Texture2D(2, 2) { name = name };
                tex.LoadImage(file.Value);
                return tex;
            }
            return Placeholders.Asset(type, name);
        }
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
