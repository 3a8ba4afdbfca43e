// Stand-in for Unity's Instantiate: deep clone of an object tree with its components' serialized fields, inner references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // IsNotSerialized and TypeAttributes.Serializable are how [NonSerialized] and [Serializable] are read here.

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        internal static Object Instantiate(Object original, bool usePosRot, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcRoot = original as GameObject;
            if ((object)srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
            if ((object)srcRoot == null)
            {
                Object copy = (Object)Create(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) Engine.SendCreated((ScriptableObject)copy);
                return copy;
            }

            List<GameObject> tree = Engine.Subtree(srcRoot);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (GameObject src in tree)
            {
                GameObject go = new GameObject(src.name, src.transform is RectTransform);
                go.m_ActiveSelf = src.m_ActiveSelf;
                go.layer = src.layer;
                map[src] = go;
                Transform st = src.transform, dt = go.transform;
                map[st] = dt;
                dt.m_LocalPosition = st.m_LocalPosition;
                dt.m_LocalRotation = st.m_LocalRotation;
                dt.m_LocalScale = st.m_LocalScale;
                RectTransform srt = st as RectTransform, drt = dt as RectTransform;
                if ((object)srt != null)
                {
                    drt.m_AnchorMin = srt.m_AnchorMin;
                    drt.m_AnchorMax = srt.m_AnchorMax;
                    drt.m_SizeDelta = srt.m_SizeDelta;
                    drt.m_Pivot = srt.m_Pivot;
                }
                if (src != srcRoot)
                {
                    Transform p = (Transform)map[st.m_Parent];
                    dt.m_Parent = p;
                    p.m_Children.Add(dt);
                }
                for (int i = 1; i < src.m_Components.Count; i++)
                {
                    Component sc = src.m_Components[i];
                    Component dc = (Component)Create(sc.GetType());
                    dc.m_GameObject = go;
                    go.m_Components.Add(dc);
                    map[sc] = dc;
                    pairs.Add(new KeyValuePair<Component, Component>(sc, dc));
                    if (dc is MonoBehaviour) Engine.RegisterBehaviour((MonoBehaviour)dc);
                }
            }
            foreach (KeyValuePair<Component, Component> kv in pairs)
            {
                CopyFields(kv.Key, kv.Value, map, 0);
                if (kv.Key is Behaviour) ((Behaviour)kv.Value).m_Enabled = ((Behaviour)kv.Key).m_Enabled;
            }

            GameObject root = (GameObject)map[srcRoot];
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.transform;
            rt.m_LocalPosition = usePosRot ? position : srcRoot.transform.position;
            rt.m_LocalRotation = usePosRot ? rotation : srcRoot.transform.rotation;
            // Below the root, a RectTransform keeps its anchoredPosition inside its parent's rect.
            foreach (GameObject src in tree)
            {
                RectTransform srt = src.transform as RectTransform;
                if ((object)srt == null || src == srcRoot) continue;
                ((RectTransform)map[srt]).anchoredPosition = srt.anchoredPosition;
            }
            Engine.SyncTree(root);
            return (Object)map[original];
        }

        private static object Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
        }

        // Copies what Unity would serialize: public and [SerializeField] fields of script classes; all fields of the stand-in's own components.
        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object value;
                    if (TryClone(f.GetValue(src), f.FieldType, map, depth, out value)) f.SetValue(dst, value);
                }
            }
        }

        private static bool IsPlainSerializable(Type t)
        {
            if (!t.IsClass || t.IsAbstract || (t.Attributes & TypeAttributes.Serializable) == 0) return false;
            string ns = t.Namespace ?? string.Empty;
            return !ns.StartsWith("System");
        }

        private static bool IsSerializableType(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // Every struct passes here and is copied, whereas Unity's serializer copies only
            // structs marked [Serializable] and its own built-in ones.
            if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            // Arrays and lists whose elements are themselves arrays or lists pass this check and
            // get copied, though Unity's serializer leaves such nested containers out.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return IsPlainSerializable(t);
        }

        private static bool TryClone(object v, Type declared, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            if (!IsSerializableType(declared)) return false;
            // A null plain-class field stays null in the clone, whereas Unity's serializer writes
            // a new default instance for it.
            if (v == null) return true;
            if (typeof(Object).IsAssignableFrom(declared))
            {
                object mapped;
                if (map.TryGetValue(v, out mapped)) result = mapped;
                return true;
            }
            if (declared.IsValueType || declared == typeof(string)) return true;
            if (declared.IsArray)
            {
                Type et = declared.GetElementType();
                Array a = (Array)v;
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (TryClone(a.GetValue(i), et, map, depth, out e)) copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = declared.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(declared);
                foreach (object item in (IList)v)
                {
                    object e;
                    TryClone(item, et, map, depth, out e);
                    list.Add(e);
                }
                result = list;
                return true;
            }
            if (depth >= MaxDepth) return false;
            // The copy takes the value's runtime type, so a subclass survives cloning, whereas
            // Unity without SerializeReference stores it as the declared field type.
            object obj = Create(v.GetType());
            CopyFields(v, obj, map, depth + 1);
            result = obj;
            return true;
        }
    }
}
