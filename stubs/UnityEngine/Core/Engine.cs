// Stand-in for Unity's native engine core: objects, scenes, messages, coroutines, invokes, destroys and time, driven by Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Each frame advances time by exactly 1/60 second in this stub, whereas Unity measures the
        /// real time each frame took.
        /// </summary>
        internal const double FrameStep = 1.0 / 60.0;
        internal const double TimeEpsilon = 1E-06;

        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static double s_DeltaTime;
        internal static double s_UnscaledDeltaTime;
        internal static double s_LevelLoadTime;
        internal static float s_TimeScale = 1f;
        internal static int s_FrameCount;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<Object> s_Destroys = new List<Object>();
        internal static readonly List<SceneRequest> s_SceneRequests = new List<SceneRequest>();
        internal static readonly List<SceneData> s_Scenes = new List<SceneData>();
        internal static SceneData s_ActiveScene;
        internal static SceneData s_DontDestroyScene;
        private static int s_NextSceneHandle;

        private static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string name;
            internal MethodInfo method;
            internal double due;
            internal float rate;
        }

        internal sealed class SceneRequest
        {
            internal string name;
            internal int buildIndex;
            internal LoadSceneMode mode;
            internal AsyncOperation operation;
        }

        // ---- objects ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_Objects.Add(go);
            go.m_Scene = EnsureScene();
        }

        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            for (int i = 0; i < t.m_Children.Count; i++) AddSubtree(t.m_Children[i], list);
        }

        internal static void SetSceneOfTree(GameObject root, SceneData scene)
        {
            foreach (GameObject go in Subtree(root)) go.m_Scene = scene;
        }

        // Sends Awake/OnEnable/OnDisable as the behaviour's active and enabled state now asks.
        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || (object)mb.m_GameObject == null || mb.m_GameObject.m_Scene == null) return;
            if (mb.m_GameObject.activeInHierarchy)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Send(mb, "Awake");
                    if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
                }
                if (mb.m_Enabled && !mb.m_EnableSent)
                {
                    mb.m_EnableSent = true;
                    if (!mb.m_Started && !mb.m_StartPending)
                    {
                        mb.m_StartPending = true;
                        s_StartQueue.Add(mb);
                    }
                    Send(mb, "OnEnable");
                }
                else if (!mb.m_Enabled && mb.m_EnableSent)
                {
                    mb.m_EnableSent = false;
                    Send(mb, "OnDisable");
                }
            }
            else
            {
                if (mb.m_EnableSent)
                {
                    mb.m_EnableSent = false;
                    Send(mb, "OnDisable");
                }
                StopAllCoroutines(mb);
            }
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) SyncBehaviour(mb);
                    Animation animation = c as Animation;
                    if (animation != null && go.m_Scene != null) animation.Sync();
                }
            }
        }

        internal static void ReplaceWithRectTransform(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            go.m_Components[0] = rt;
            old.m_Destroyed = true;
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            return result;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).m_GameObject;
            if ((object)go == null) return;
            if ((object)go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (s_DontDestroyScene == null)
            {
                s_DontDestroyScene = new SceneData(++s_NextSceneHandle, "DontDestroyOnLoad", -1);
                s_DontDestroyScene.isLoaded = true;
            }
            SetSceneOfTree(go, s_DontDestroyScene);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            s_Destroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_EnableSent)
                        {
                            mb.m_EnableSent = false;
                            Send(mb, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                    }
                }
                Transform t = go.transform;
                if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) ForgetComponent(c);
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                return;
            }
            Component comp = obj as Component;
            if ((object)comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.m_EnableSent)
                    {
                        mb.m_EnableSent = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                }
                if ((object)comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                ForgetComponent(comp);
                return;
            }
            if (obj is ScriptableObject)
            {
                Send(obj, "OnDisable");
                Send(obj, "OnDestroy");
            }
            obj.m_Destroyed = true;
        }

        private static void ForgetComponent(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
            s_Behaviours.Remove(mb);
            s_StartQueue.Remove(mb);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            if (s_Messages.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        if (found == null || m.GetParameters().Length == 0) found = m;
                    }
                }
                if (found != null) break;
            }
            s_Messages[key] = found;
            return found;
        }

        // Calls the named message if the object's class declares it; exceptions are logged as Unity does.
        internal static object Send(Object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            return Call(target, m, args);
        }

        internal static object Call(Object target, MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] actual = ps.Length == 0 ? null : new object[] { args != null && args.Length > 0 ? args[0] : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                return m.Invoke(target, actual);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static object CallByName(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Call(mb, m, null);
        }

        internal static void SendCreated(ScriptableObject so)
        {
            Send(so, "Awake");
            Send(so, "OnEnable");
        }

        internal static void SendToAll(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Send(mb, name, args);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine, methodName);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void FinishCoroutine(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
            foreach (Coroutine w in c.m_Waiters.ToArray())
            {
                if (!w.m_Done && w.m_Wait == Coroutine.Wait.Routine && w.m_WaitOn == c) w.Step();
            }
            c.m_Waiters.Clear();
        }

        internal static void StopCoroutines(MonoBehaviour mb, Coroutine routine, IEnumerator enumerator, string methodName)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner != mb) continue;
                if ((routine != null && c == routine) || (enumerator != null && c.m_Routine == enumerator) || (methodName != null && c.m_MethodName == methodName))
                {
                    c.m_Done = true;
                    s_Coroutines.Remove(c);
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            for (int i = s_Coroutines.Count - 1; i >= 0; i--)
            {
                Coroutine c = s_Coroutines[i];
                if (c.m_Owner == mb)
                {
                    c.m_Done = true;
                    s_Coroutines.RemoveAt(i);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.Ready(endOfFrame)) c.Step();
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
        {
            MethodInfo m = null;
            for (Type t = mb.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            InvokeEntry e = new InvokeEntry();
            e.owner = mb;
            e.name = methodName;
            e.method = m;
            e.due = s_Time + Math.Max(0f, time);
            e.rate = repeatRate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string methodName)
        {
            s_Invokes.RemoveAll(e => e.owner == mb && (methodName == null || e.name == methodName));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.due > s_Time + TimeEpsilon || !s_Invokes.Contains(e)) continue;
                if (e.rate > 0f) e.due += e.rate;
                else s_Invokes.Remove(e);
                if (e.owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                Call(e.owner, e.method, null);
            }
        }

        // ---- scenes ----

        internal static SceneData EnsureScene()
        {
            if (s_ActiveScene == null)
            {
                List<string> build = Player.BuildScenes;
                s_ActiveScene = OpenScene(build.Count > 0 ? build[0] : "Start", 0);
                s_LevelLoadTime = s_Time;
            }
            return s_ActiveScene;
        }

        private static SceneData OpenScene(string name, int buildIndex)
        {
            SceneData sd = new SceneData(++s_NextSceneHandle, name, buildIndex);
            sd.isLoaded = true;
            s_Scenes.Add(sd);
            return sd;
        }

        internal static SceneData FindScene(int handle)
        {
            if (s_DontDestroyScene != null && s_DontDestroyScene.handle == handle) return s_DontDestroyScene;
            foreach (SceneData sd in s_Scenes)
            {
                if (sd.handle == handle) return sd;
            }
            return null;
        }

        internal static List<GameObject> RootsOf(SceneData sd)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Scene == sd && !go.m_Destroyed && (object)go.transform.m_Parent == null) roots.Add(go);
            }
            return roots;
        }

        internal static void UnloadSceneNow(SceneData sd)
        {
            foreach (GameObject go in RootsOf(sd)) DestroyNow(go);
            sd.isLoaded = false;
            s_Scenes.Remove(sd);
            if (s_ActiveScene == sd) s_ActiveScene = s_Scenes.Count > 0 ? s_Scenes[0] : null;
        }

        internal static AsyncOperation RequestLoad(string name, int buildIndex, LoadSceneMode mode, bool async)
        {
            List<string> build = Player.BuildScenes;
            if (name == null)
            {
                if (buildIndex < 0 || buildIndex >= build.Count)
                {
                    Debug.LogError("Scene with build index: " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
                    return null;
                }
                name = build[buildIndex];
            }
            else
            {
                // A name missing from the build list gives buildIndex -1 and still loads here,
                // whereas Unity logs an error and loads nothing.
                buildIndex = build.IndexOf(name);
            }
            SceneRequest r = new SceneRequest();
            r.name = name;
            r.buildIndex = buildIndex;
            r.mode = mode;
            r.operation = async ? new AsyncOperation() : null;
            s_SceneRequests.Add(r);
            return r.operation;
        }

        private static void RunSceneRequests()
        {
            while (s_SceneRequests.Count > 0)
            {
                SceneRequest r = s_SceneRequests[0];
                if (r.operation != null)
                {
                    // An async load takes a fixed number of frames here: progress goes 0, then
                    // 0.45, then 0.9, and the scene loads on the third frame that handles the
                    // request, whereas in Unity the time depends on the scene.
                    if (r.operation.m_Progress < 0.9f)
                    {
                        r.operation.m_Progress = Math.Min(0.9f, r.operation.m_Progress + 0.45f);
                        return;
                    }
                }
                s_SceneRequests.RemoveAt(0);
                LoadNow(r);
                if (r.operation != null)
                {
                    r.operation.Complete();
                    return;
                }
            }
        }

        private static void LoadNow(SceneRequest r)
        {
            if (r.mode == LoadSceneMode.Single)
            {
                foreach (SceneData sd in s_Scenes.ToArray()) UnloadSceneNow(sd);
            }
            // The new scene starts empty in this stub, whereas Unity fills it with the objects
            // saved in the scene.
            SceneData scene = OpenScene(r.name, r.buildIndex);
            if (r.mode == LoadSceneMode.Single || s_ActiveScene == null)
            {
                s_ActiveScene = scene;
                s_LevelLoadTime = s_Time;
            }
            if (r.mode == LoadSceneMode.Single) SendToAll("OnLevelWasLoaded", r.buildIndex);
        }

        // ---- destroys, frames ----

        private static void RunDestroys()
        {
            foreach (Object d in s_Destroys.ToArray())
            {
                s_Destroys.Remove(d);
                DestroyNow(d);
            }
        }

        private static void RunStarts()
        {
            MonoBehaviour[] pending = s_StartQueue.ToArray();
            s_StartQueue.Clear();
            foreach (MonoBehaviour mb in pending)
            {
                if (mb.m_Destroyed || mb.m_Started) continue;
                mb.m_StartPending = false;
                if (!mb.m_EnableSent) continue;
                mb.m_Started = true;
                IEnumerator routine = Send(mb, "Start") as IEnumerator;
                if (routine != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, routine, null);
            }
        }

        private static void RunUpdates(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_EnableSent) continue;
                MethodInfo m = FindMethod(mb.GetType(), message);
                if (m != null) Call(mb, m, null);
            }
        }

        internal static void Frame()
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = FrameStep;
            s_UnscaledTime += FrameStep;
            s_DeltaTime = FrameStep * s_TimeScale;
            s_Time += s_DeltaTime;
            Device.Step();

            RunSceneRequests();
            RunStarts();
            RunUpdates("Update");
            RunInvokes();
            RunCoroutines(false);
            // Trigger messages come after Update and the coroutines in this stub, and no
            // FixedUpdate is sent, whereas Unity runs FixedUpdate and the physics step with its
            // trigger messages before Update.
            Physics.SendTriggers();
            Animation.Tick();
            RunUpdates("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        internal static bool Idle
        {
            get { return s_Coroutines.Count == 0 && s_Invokes.Count == 0 && s_SceneRequests.Count == 0 && s_StartQueue.Count == 0 && s_Destroys.Count == 0; }
        }

        internal static void Reset()
        {
            foreach (SceneData sd in s_Scenes.ToArray())
            {
                foreach (GameObject go in RootsOf(sd)) DestroyNow(go);
            }
            if (s_DontDestroyScene != null)
            {
                foreach (GameObject go in RootsOf(s_DontDestroyScene)) DestroyNow(go);
            }
            foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_StartQueue.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_SceneRequests.Clear();
            Animation.Reset();
            s_Scenes.Clear();
            s_ActiveScene = null;
            s_DontDestroyScene = null;
            s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = s_LevelLoadTime = 0;
            s_TimeScale = 1f;
            s_FrameCount = 0;
        }
    }
}
