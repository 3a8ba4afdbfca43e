/*
 * Extension methods for walking and editing the scene hierarchy. Some searches go up the parent
 * chain, starting either at the object itself or at its parent, and return null at the root. Other
 * walks go down depth-first through children in transform order. The rest get, add or destroy
 * components. Unity defers the Destroy calls made here until the end of the frame, so a destroyed
 * component can still be found by GetComponent in that frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRo.Attributes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RalroRo.Extensions
{
    public static class GameObjectExtension
    {
        public static T AddComponentInParent<T>(this Transform transform) where T : Component
        {
            // Adds to the direct parent only; an object with no parent throws
            // NullReferenceException here.
            return transform.parent.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Sets the layer on obj and then on every descendant, depth first.
        /// </summary>
        public static void SetLayerRecursively(this GameObject obj, int newLayer)
        {
            if (null == obj)
                return;

            obj.layer = newLayer;

            foreach (Transform child in obj.transform)
            {
                if (null == child)
                    continue;
                SetLayerRecursively(child.gameObject, newLayer);
            }
        }

        /// <summary>
        /// With no checkObject, returns the T on gameObject or adds one. A checkObject that is not
        /// a T is destroyed wherever it lives, and a new T is added to gameObject. A checkObject
        /// that already is a T is returned even if it sits on another object.
        /// </summary>
        public static T CastOrGetOrAddComponent<T>(this GameObject gameObject, Component checkObject)
            where T : Component
        {
            if (checkObject == null)
            {
                var goComp = gameObject.GetComponent<T>();
                if (goComp == null)
                    return gameObject.AddComponent<T>();
                else
                    return goComp;
            }
            else
            {
                var script = checkObject as T;

                if (script == null)
                {
                    Object.Destroy(checkObject);
                    return gameObject.AddComponent<T>();
                }
                else
                    return script;
            }
        }

        /// <summary>
        /// Returns the T already on gameObject, or adds a new one when there is none.
        /// </summary>
        public static T CastOrGetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var checkObject = gameObject.GetComponent<T>() as Component;

            if (checkObject == null)
                return gameObject.AddComponent<T>();
            else
            {
                var script = checkObject as T;

                if (script == null)
                {
                    Object.Destroy(checkObject);
                    return gameObject.AddComponent<T>();
                }
                else
                    return script;
            }
        }

        /// <summary>
        /// Pre-order walk: action runs on t first, then on each child's subtree in order, so a
        /// parent is always handled before its children.
        /// </summary>
        public static void ForEach(this Transform t, Action<Transform> action)
        {
            action(t);

            foreach (Transform child in t)
                ForEach(child, action);
        }

        /// <summary>
        /// Starts at the parent, so go itself is never returned; yields the nearest ancestor that
        /// has a component of type t, or null at the root.
        /// </summary>
        public static GameObject FindParentOfType(this GameObject go, Type t)
        {
            if (go.transform.parent == null)
                return null;

            return FindParentOfType(go, go.transform.parent.gameObject, t);
        }

        private static GameObject FindParentOfType(this GameObject go, GameObject parent, Type t)
        {
            if (parent == null)
                return null;
            if (parent.GetComponent(t))
                return parent.gameObject;
            if (parent.transform.parent == null)
                return null;
            return FindParentOfType(go, parent.transform.parent.gameObject, t);
        }

        /// <summary>
        /// Checks go first and then each ancestor in a loop, returning the nearest T or null once
        /// the root is passed.
        /// </summary>
        public static T GetComponentInParentOrSelf<T>(this GameObject go) where T : Component
        {
            var parent = go;

            if (parent == null)
                return null;
            while (true)
            {
                var component = parent.GetComponent<T>();
                if (component != null)
                    return component;
                if (parent.transform.parent != null)
                    parent = parent.transform.parent.gameObject;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same upward search as above, but the class constraint lets T be an interface, which a
        /// Component constraint would not allow.
        /// </summary>
        public static T GetInterfaceInParentOrSelf<T>(this GameObject go) where T : class
        {
            var parent = go;

            if (parent == null)
                return null;
            while (true)
            {
                var component = parent.GetComponent<T>();

                if (component != null)
                    return component;
                if (parent.transform.parent != null)
                    parent = parent.transform.parent.gameObject;
                else
                    return null;
            }
        }

        /// <summary>
        /// Skips go itself and searches from its parent upward, recursively.
        /// </summary>
        public static T GetComponentInParents<T>(this GameObject go) where T : Component
        {
            return GetComponentInParents<T>(go.transform, go.transform);
        }

        private static T GetComponentInParents<T>(this Transform go, Transform parent) where T : Component
        {
            if (!parent)
                return null;
            if (!parent.parent)
                return null;

            var comp = parent.parent.GetComponent<T>();
            return comp ? comp : GetComponentInParents<T>(go, parent.parent);
        }

        /// <summary>
        /// Collects from the whole subtree, then keeps only components whose transform's parent is
        /// go, so go's own components and deeper descendants are excluded.
        /// </summary>
        public static T[] GetComponentsInImmmediateChildren<T>(this GameObject go, bool includeInactive = false)
            where T : Component
        {
            return go.GetComponentsInChildren<T>(includeInactive).Where(p => p.transform.parent == go.transform)
                .ToArray();
        }

        /// <summary>
        /// Returns a component from a direct child of go, the first in GetComponentsInChildren
        /// order.
        /// </summary>
        public static T GetComponentInImmmediateChildren<T>(this GameObject go, bool includeInactive = false)
            where T : Component
        {
            return go.GetComponentsInChildren<T>(includeInactive)
                .FirstOrDefault(p => p.transform.parent == go.transform, 0);
        }

        /// <summary>
        /// Returns go if it has the component; otherwise returns the object one level below the
        /// nearest ancestor that has it. Example: with R holding the component, A under R and go
        /// under A, the walk checks go, finds that A lacks it, moves to A, finds that R has it and
        /// returns A. Returns null when no ancestor has it.
        /// </summary>
        public static GameObject FindGameObjectParentOfType(this GameObject go, Type t)
        {
            return FindGameObjectParentOfType(go, go, t);
        }

        private static GameObject FindGameObjectParentOfType(this GameObject go, GameObject parent, Type t)
        {
            if (parent == null)
                return null;
            if (parent.GetComponent(t) != null)
                return go;
            if (parent.transform.parent == null)
                return null;
            if (parent.transform.parent.GetComponent(t))
                return parent;

            return FindGameObjectParentOfType(go, parent.transform.parent.gameObject, t);
        }

        /// <summary>
        /// Matches by case-sensitive substring and checks go itself before its ancestors.
        /// </summary>
        public static GameObject FindParentWithName(this GameObject go, string name)
        {
            return FindParentWithName(go, go, name);
        }

        private static GameObject FindParentWithName(this GameObject go, GameObject parent, string name)
        {
            if (!parent)
                throw new Exception("No " + name + "found in parents name. " + go.name);
            return parent.name.Contains(name)
                ? parent
                : FindParentWithName(go, parent.transform.parent ? parent.transform.parent.gameObject : null, name);
        }

        /// <summary>
        /// Includes the given transform first, then adds descendants in depth-first pre-order; each
        /// transform contributes at most one component, the first T on it.
        /// </summary>
        public static List<T> FindComponentsInPrefab<T>(this Transform to) where T : Component
        {
            var list = new List<T>();

            if (to.GetComponent<T>())
                list.Add(to.GetComponent<T>());

            return FindComponentsInPrefab<T>(list, to);
        }

        private static List<T> FindComponentsInPrefab<T>(this List<T> list, Transform to) where T : Component
        {
            foreach (Transform go in to)
            {
                var comp = go.GetComponent<T>();
                if (comp)
                    list.Add(comp);

                FindComponentsInPrefab<T>(list, go);
            }

            return list;
        }

        /// <summary>
        /// Adds 2 for each ancestor: a root gives 0, its child 2 and a grandchild 4.
        /// </summary>
        public static int Depth(this GameObject go)
        {
            return Depth(go, 0);
        }

        public static int Depth(this GameObject go, int count)
        {
            if (go.transform.parent)
            {
                count += 2;
                return Depth(go.transform.parent.gameObject, count);
            }

            return count;
        }

        /// <summary>
        /// GetComponent(Type) accepts interface types, so T can be an interface; the result is null
        /// when nothing matches.
        /// </summary>
        public static T GetInterface<T>(this GameObject go) where T : class
        {
            return go.GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Destroys only the first T on go; any further T components stay.
        /// </summary>
        public static void TryDestroyComponent<T>(this GameObject go) where T : Component
        {
            if (go.GetComponent(typeof(T)))
                Object.Destroy(go.GetComponent(typeof(T)));
        }

        public static void TryDestroyComponent(this GameObject go, Component c)
        {
            if (c)
                Object.Destroy(c);
        }

        /// <summary>
        /// Searches descendants, not the object itself. Each direct child whose name matches
        /// replaces the current result, and a child's subtree is searched only while nothing has
        /// been found. So the last matching direct child wins over a deeper match found earlier.
        /// </summary>
        public static Transform GetFirstChildByNameRecursive(this Transform gameObject, string childName)
        {
            Transform returnObject = null;
            foreach (Transform trans in gameObject)
            {
                if (trans.name == childName)
                    returnObject = trans;
                if (!returnObject)
                    returnObject = trans.GetFirstChildByNameRecursive(childName);
            }

            return returnObject;
        }
    }
}
