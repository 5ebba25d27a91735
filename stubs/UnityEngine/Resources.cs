// Stand-in for UnityEngine.Resources, TextAsset, AssetBundle and Caching. Resources.Load finds,
// under Application.dataPath/Resources by their path without the extension, text files (.txt,
// .bytes, .json, .xml, .csv) as TextAssets, prefabs (.prefab, see Prefab.cs) as dormant
// GameObjects, and materials (.mat), textures (.png) and sounds (.wav), art, as blank Materials, Texture2Ds
// and AudioClips; an asset bundle holds nothing and no bundle is cached.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        internal TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }

        public byte[] bytes { get; private set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The asset at path (without extension) of that type, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (loaded.TryGetValue(path, out Object o) && o != null) return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".prefab" && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                    return loaded[path] = Prefab.Load(file, Path.GetFileName(path));
                if (ext == ".mat" && systemTypeInstance.IsAssignableFrom(typeof(Material)))
                    return loaded[path] = new Material((Shader)null) { name = Path.GetFileName(path) };
                if (ext == ".png" && systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
                    return loaded[path] = new Texture2D { name = Path.GetFileName(path) };
                if (ext == ".wav" && systemTypeInstance.IsAssignableFrom(typeof(AudioClip)))
                    return loaded[path] = AudioClip.Make(Path.GetFileName(path), 0, 1, 44100);
                if (ext != ".txt" && ext != ".bytes" && ext != ".json" && ext != ".xml" && ext != ".csv") continue;
                if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) continue;
                return loaded[path] = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            return null;
        }

        /// <summary>Forgets the loaded assets (the player starting anew).</summary>
        internal static void Clear() { loaded.Clear(); }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.Live().FindAll(type.IsInstanceOfType).ToArray(); }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public sealed class AssetBundle : Object
    {
        public Object Load(string name) { return null; }

        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
    }

    public static class Caching
    {
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool CleanCache() { return true; }
    }
}
