// Stand-in for the Unity engine (Resources, TextAsset): files under the copied Resources folder and
// the assets the host adds.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset(string text)
        {
            m_Bytes = System.Text.Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        internal static void Add(string path, Object asset)
        {
            s_Assets[path] = asset;
        }

        internal static void Reset()
        {
            s_Assets.Clear();
            s_Loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (s_Assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) { return asset; }
            string key = path + "|" + type.Name;
            if (s_Loaded.TryGetValue(key, out Object loaded)) { return loaded; }
            string dir = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
            if (!Directory.Exists(dir)) { return null; }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                Object o = FromFile(file, type);
                if (o != null) { return s_Loaded[key] = o; }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            foreach (KeyValuePair<string, Object> pair in s_Assets)
            {
                if (pair.Key.StartsWith(path + "/") && pair.Value is T t) { found.Add(t); }
            }
            string dir = Path.Combine(Application.dataPath, "Resources", path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (Load(path + "/" + Path.GetFileNameWithoutExtension(file), typeof(T)) is T t) { found.Add(t); }
                }
            }
            return found.ToArray();
        }

        private static Object FromFile(string file, Type type)
        {
            Object o = null;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json":
                case ".txt":
                case ".bytes":
                    o = new TextAsset(File.ReadAllBytes(file));
                    break;
                case ".png":
                    Texture2D tex = Texture2D.FromPngFile(file);
                    o = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
                    break;
                case ".wav":
                    o = AudioClip.FromWavFile(file);
                    break;
            }
            if (o == null || !type.IsInstanceOfType(o)) { return null; }
            o.name = Path.GetFileNameWithoutExtension(file);
            return o;
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity unloads the asset from memory and loads it
        /// again from disk when it is next used.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is already finished when returned, and no cached asset is freed,
            // unlike Unity, which unloads unused assets in the background.
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
