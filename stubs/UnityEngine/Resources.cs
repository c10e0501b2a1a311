// Stand-in for UnityEngine.Resources (Unity engine): text files from the game's Resources folder
// (copied beside the program), prefabs that the host registered under their paths, and a blank
// placeholder for any sprite.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Register(string path, GameObject prefab)
        {
            prefab.name = Path.GetFileName(path);
            prefabs[path] = prefab;
        }

        internal static void Clear() => prefabs.Clear();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset)) return LoadText(path) as T;
            // Any path gives a new blank sprite, even with no file behind it; Unity returns null
            // for a missing asset.
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = Path.GetFileName(path) } as T;
            if (prefabs.TryGetValue(path, out GameObject go)) return go as T;
            return null;
        }

        /// <summary>
        /// Only registered prefabs are searched here, unlike Unity, which also returns the folder's
        /// other assets.
        /// </summary>
        public static T[] LoadAll<T>(string folder) where T : Object
        {
            List<T> found = new List<T>();
            string prefix = folder.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, GameObject> entry in prefabs)
                if (entry.Key.StartsWith(prefix, StringComparison.Ordinal) && entry.Value is T t) found.Add(t);
            return found.ToArray();
        }

        static TextAsset LoadText(string path)
        {
            if (texts.TryGetValue(path, out TextAsset cached)) return cached;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                TextAsset asset = new TextAsset { name = stem, text = File.ReadAllText(file) };
                texts[path] = asset;
                return asset;
            }
            return null;
        }
    }
}
