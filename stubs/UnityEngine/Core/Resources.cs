// Stand-in for Unity's Resources: TextAssets from "<path>.bytes/.txt/.json" under Player.ResourcesPath, ScriptableObject
// assets from "<path>.asset" and prefabs from "<path>.prefab" there.
// An .asset is a JSON object whose "$type" member names the class (looked up by name in the loaded assemblies) and whose
// other members are its serialized fields (public and [SerializeField] ones, as Unity's JsonUtility reads them: nested
// classes, arrays, List<T>, enums as numbers or names, value types such as Vector3 or Color as objects {"x":..});
// members that match no field ("$comment") are ignored, fields not given keep their initial values (a null string,
// array, list or [Serializable] class is made empty, as Unity does).
// A .prefab is a JSON object tree: each object has "name" (the root defaults to the file's name), "active" (default
// true), "layer", "rect" (true: a RectTransform), "components" (objects with "$type" and serialized fields, as in an
// .asset; a stand-in component's fields are set by name whatever their access), "children", and any other member sets
// the transform's property of that name ("localPosition", "localScale", "sizeDelta", ...). A prefab is an asset:
// it is in no scene and its scripts get no messages until it is instantiated.
// A UnityEngine.Object field takes a string: "Resources/<path>" loads that asset (for a component type, the component
// on the loaded prefab's root), any other string is a path inside the same prefab ("" the root, "Panel/Text" a child),
// whose object or component of the field's type it names; or an object {..}: a blank placeholder of the field's type
// (a sprite, material, font, clip...) with those fields and its "name". No other assets exist.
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
            bool prefab = systemTypeInstance.IsAssignableFrom(typeof(GameObject));
            if (path == null || (!text && !so && !prefab)) return null;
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
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                    s_Cache[path] = asset;
                    return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
                }
            }
            if (prefab && File.Exists(Path.Combine(Player.ResourcesPath, path + ".prefab")))
            {
                GameObject root = LoadPrefab(Path.Combine(Player.ResourcesPath, path + ".prefab"), Path.GetFileName(path));
                s_Cache[path] = root;
                return root;
            }
            return null;
        }

        private static JsonDocument Parse(string file)
        {
            return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
        }

        // Builds the whole object tree first, then sets the components' fields, so that a reference may name any object of it.
        private static GameObject LoadPrefab(string file, string name)
        {
            using (JsonDocument doc = Parse(file))
            {
                List<KeyValuePair<object, JsonElement>> fields = new List<KeyValuePair<object, JsonElement>>();
                GameObject root = BuildObject(doc.RootElement, null, name, fields);
                foreach (KeyValuePair<object, JsonElement> kv in fields) FillFields(kv.Key, kv.Value, 0, root);
                return root;
            }
        }

        private static GameObject BuildObject(JsonElement json, Transform parent, string name, List<KeyValuePair<object, JsonElement>> fields)
        {
            JsonElement member;
            GameObject go = new GameObject(json.TryGetProperty("name", out member) ? member.GetString() : name, json.TryGetProperty("rect", out member) && member.GetBoolean(), true);
            if (json.TryGetProperty("active", out member)) go.m_ActiveSelf = member.GetBoolean();
            if (json.TryGetProperty("layer", out member)) go.layer = member.GetInt32();
            Transform t = go.transform;
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (JsonProperty p in json.EnumerateObject())
            {
                PropertyInfo property = t.GetType().GetProperty(p.Name);
                if (property != null && property.CanWrite) property.SetValue(t, ReadValue(p.Value, property.PropertyType, property.GetValue(t), 1, null));
            }
            if (json.TryGetProperty("components", out member))
            {
                foreach (JsonElement c in member.EnumerateArray())
                {
                    JsonElement typeName;
                    Type type = c.TryGetProperty("$type", out typeName) ? FindType(typeName.GetString()) : null;
                    if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                    {
                        Debug.LogError("Resources: a component of " + go.name + " names no component class in \"$type\"");
                        continue;
                    }
                    Component component = (Component)Activator.CreateInstance(type, true);
                    component.m_GameObject = go;
                    go.m_Components.Add(component);
                    fields.Add(new KeyValuePair<object, JsonElement>(component, c));
                }
            }
            if (json.TryGetProperty("children", out member))
            {
                foreach (JsonElement child in member.EnumerateArray()) BuildObject(child, t, "GameObject", fields);
            }
            return go;
        }

        // The object a reference string names: "Resources/<path>" an asset, any other a path inside the prefab.
        private static Object ReadReference(string reference, Type type, GameObject root)
        {
            bool component = typeof(Component).IsAssignableFrom(type);
            Object found;
            if (reference.StartsWith("Resources/", StringComparison.Ordinal)) found = Load(reference.Substring(10), component ? typeof(GameObject) : type);
            else if ((object)root == null) found = null;
            else found = FindPath(root, reference);
            GameObject go = found as GameObject;
            if (component && (object)go != null) found = go.GetComponent(type);
            if ((object)found == null) Debug.LogError("Resources: no " + type.Name + " at \"" + reference + "\"");
            return found;
        }

        // The object at a path of child names below root ("" is root itself).
        private static GameObject FindPath(GameObject root, string path)
        {
            GameObject go = root;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform t = go.transform;
                go = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.m_GameObject.name == part)
                    {
                        go = child.m_GameObject;
                        break;
                    }
                }
                if ((object)go == null) return null;
            }
            return go;
        }

        // A blank placeholder of an asset type (sprite, material, font...): its parameterless constructor, else the first
        // constructor that takes default arguments.
        private static object Blank(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(type, true);
            foreach (ConstructorInfo ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = ctor.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                try
                {
                    return ctor.Invoke(args);
                }
                catch (TargetInvocationException)
                {
                }
            }
            return null;
        }

        private static ScriptableObject LoadScriptableObject(string file)
        {
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = Parse(file))
            {
                JsonElement root = doc.RootElement, typeName;
                Type type = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("$type", out typeName) ? FindType(typeName.GetString()) : null;
                if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                {
                    Debug.LogError("Resources: " + file + " names no ScriptableObject class in \"$type\"");
                    return null;
                }
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                FillFields(asset, root, 0, null);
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

        // Sets the fields Unity serializes (public or [SerializeField]; not static, readonly or [NonSerialized]; any field
        // given of a stand-in class) from the members of json; as Unity does, a serialized string, array, list or
        // [Serializable] class of a script that is not given and is null is made empty rather than left null (to a depth
        // of 7). root is the prefab that reference paths are read in.
        private static void FillFields(object target, JsonElement? json, int depth, GameObject root)
        {
            for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    bool serialized = !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
                    JsonElement member;
                    object current = f.GetValue(target);
                    if ((serialized || engine) && json.HasValue && json.Value.TryGetProperty(f.Name, out member)) f.SetValue(target, ReadValue(member, f.FieldType, current, depth + 1, root));
                    else if (serialized && !engine && current == null && depth < 7) f.SetValue(target, EmptyValue(f.FieldType, depth + 1));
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
            FillFields(value, null, depth, null);
            return value;
        }

        private static object ReadValue(JsonElement json, Type type, object current, int depth, GameObject root)
        {
            if (json.ValueKind == JsonValueKind.Null) return type.IsValueType ? current : null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (json.ValueKind == JsonValueKind.String) return ReadReference(json.GetString(), type, root);
                if (json.ValueKind != JsonValueKind.Object || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
                object blank = Blank(type);
                if (blank != null) FillFields(blank, json, depth, root);
                JsonElement name;
                if (blank != null && json.TryGetProperty("name", out name)) ((Object)blank).name = name.GetString();
                return blank;
            }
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
                    list.Add(ReadValue(item, element, null, depth, root));
                }
                if (!type.IsArray) return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (json.ValueKind != JsonValueKind.Object || type.IsAbstract || type.IsInterface || typeof(IEnumerable).IsAssignableFrom(type)) return current;
            object value = current ?? Activator.CreateInstance(type, true);
            FillFields(value, json, depth, root);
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
