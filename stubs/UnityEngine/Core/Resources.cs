// Stand-in for Unity's Resources: TextAssets from "<path>.bytes/.txt/.json" under Player.ResourcesPath, and
// ScriptableObject assets from "<path>.asset" there: a JSON object whose "$type" member names the class (looked up by
// name in the loaded assemblies) and whose other members are its serialized fields (public and [SerializeField] ones,
// as Unity's JsonUtility reads them: nested classes, arrays, List<T>, enums as numbers or names, value types such as
// Vector3 or Color as objects {"x":..}); members that match no field ("$comment") are ignored, fields not given keep
// their initial values (a null string, array, list or [Serializable] class is made empty, as Unity does), and
// UnityEngine.Object references (sprites, prefabs) stay null. No other assets exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

#pragma warning disable SYSLIB0050 // IsNotSerialized and TypeAttributes.Serializable are how [NonSerialized] and [Serializable] are read here.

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
            bool text = systemTypeInstance.IsAssignableFrom(typeof(TextAsset));
            bool so = systemTypeInstance.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance);
            if (path == null || (!text && !so)) return null;
            Object cached;
            if (s_Cache.TryGetValue(path, out cached) && cached) return systemTypeInstance.IsInstanceOfType(cached) ? cached : null;
            if (text)
            {
                foreach (string ext in s_Extensions)
                {
                    string file = Path.Combine(Player.ResourcesPath, path + ext);
                    if (!File.Exists(file)) continue;
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = Path.GetFileName(path);
                    s_Cache[path] = asset;
                    return asset;
                }
            }
            if (so)
            {
                ScriptableObject asset = LoadScriptableObject(Path.Combine(Player.ResourcesPath, path + ".asset"));
                if (asset == null) return null;
                asset.name = Path.GetFileName(path);
                s_Cache[path] = asset;
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }

        private static ScriptableObject LoadScriptableObject(string file)
        {
            if (!File.Exists(file)) return null;
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                JsonElement root = doc.RootElement, typeName;
                Type type = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out typeName) ? FindType(typeName.GetString()) : null;
                if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                {
                    Debug.LogError("Resources: " + file + " names no ScriptableObject class in \"$type\"");
                    return null;
                }
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                FillFields(asset, root);
                return asset;
            }
        }

        private static Type FindType(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name, false);
                if (t != null) return t;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name) return t;
                }
            }
            return null;
        }

        // Sets the fields Unity serializes (public or [SerializeField]; not static, readonly or [NonSerialized]) from the members
        // of json; as Unity does, a serialized string, array, list or [Serializable] class that is not given and is null is
        // made empty rather than left null (to a depth of 7).
        private static void FillFields(object target, JsonElement? json, int depth = 0)
        {
            for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    JsonElement member;
                    object current = f.GetValue(target);
                    if (json.HasValue && json.Value.TryGetProperty(f.Name, out member)) f.SetValue(target, ReadValue(member, f.FieldType, current, depth + 1));
                    else if (current == null && depth < 7) f.SetValue(target, EmptyValue(f.FieldType, depth + 1));
                }
            }
        }

        private static object EmptyValue(Type type, int depth)
        {
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (!type.IsClass || type.IsAbstract || typeof(Object).IsAssignableFrom(type) || typeof(IEnumerable).IsAssignableFrom(type)) return null;
            if ((type.Attributes & TypeAttributes.Serializable) == 0 || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object value = Activator.CreateInstance(type);
            FillFields(value, null, depth);
            return value;
        }

        private static object ReadValue(JsonElement json, Type type, object current, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (json.ValueKind == JsonValueKind.Null) return type.IsValueType ? current : null;
            if (type == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type.IsEnum)
            {
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString(), true) : Enum.ToObject(type, json.GetInt64());
            }
            if (type == typeof(bool)) return json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0 : json.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (json.ValueKind != JsonValueKind.Array) return current;
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(ReadValue(item, element, null, depth));
                }
                if (!type.IsArray) return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (json.ValueKind != JsonValueKind.Object || type.IsAbstract || type.IsInterface || typeof(IEnumerable).IsAssignableFrom(type)) return current;
            object value = current ?? Activator.CreateInstance(type, true);
            FillFields(value, json, depth);
            return value;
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
