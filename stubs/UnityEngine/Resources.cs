// Stand-in for Unity's Resources: a TextAsset from the project's Resources/ folder (the tables the code loads
// by path); a texture, audio clip or other art as a blank placeholder of its type; a prefab as a placeholder
// prefab (see Placeholders). Untyped loads of a path under a "Prefabs" folder give a prefab, under a sound
// folder an AudioClip, and otherwise a texture.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder that stands for the game's Resources; set by the player.</summary>
        public static string Root = "Resources";
        /// <summary>Tags of prefabs by their path, as the prefabs would have held them; set by the player.</summary>
        public static readonly Dictionary<string, string> PrefabTags = new Dictionary<string, string>();
        /// <summary>The scripts prefabs held, by their path, where the code asks a prefab's copy for one by a
        /// class it derives from (a list row by csTableItemBase), "name:Class" for one on a child of that name; set
        /// by the player.</summary>
        public static readonly Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>();

        static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm" };
        static readonly string[] soundFolders = { "BGM", "SE", "Sound", "Sounds", "Voice", "Audio" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path + "|" + (type == null ? "" : type.Name);
            Object found;
            if (cache.TryGetValue(key, out found) && !found.destroyed) return found;
            found = LoadUncached(path, type);
            if (found != null) cache[key] = found;
            return found;
        }

        static Object LoadUncached(string path, Type type)
        {
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in textExtensions)
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            string first = path.Split('/')[0];
            if (type == null || type == typeof(Object))
            {
                if (first.StartsWith("Prefabs")) type = typeof(GameObject);
                else if (Array.IndexOf(soundFolders, first) >= 0) type = typeof(AudioClip);
                else type = typeof(Texture2D);
            }
            if (type == typeof(GameObject)) return Placeholders.Prefab(path);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            return Placeholders.Asset(type, Path.GetFileName(path));
        }

        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type type) { return (Object[])Array.CreateInstance(type, 0); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
        public static void UnloadAsset(Object asset) { }
    }
}
