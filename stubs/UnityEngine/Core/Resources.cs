// Stand-in for Unity's Resources: TextAssets from "<path>.bytes/.txt/.json" under Player.ResourcesPath; no other assets exist.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly string[] s_Extensions = { ".bytes", ".txt", ".json" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            Object cached;
            if (s_Cache.TryGetValue(path, out cached) && cached) return cached;
            foreach (string ext in s_Extensions)
            {
                string file = Path.Combine(Player.ResourcesPath, path + ext);
                if (!File.Exists(file)) continue;
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = Path.GetFileName(path);
                s_Cache[path] = asset;
                return asset;
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_Cache))
            {
                if (ReferenceEquals(kv.Value, assetToUnload)) s_Cache.Remove(kv.Key);
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ClearCache() { s_Cache.Clear(); }
    }
}
