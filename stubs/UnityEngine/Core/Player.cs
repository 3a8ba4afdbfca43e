// The stand-in's Unity player: runs the [RuntimeInitializeOnLoadMethod] hooks, opens build scene 0, advances frames and loads scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        private static bool s_QuitSent;

        public static string PersistentDataPath
        {
            set
            {
                Directory.CreateDirectory(value);
                Application.persistentDataPath = value;
            }
        }

        // The scene names in build order; a scene loaded by a name not in it still loads (build index -1).
        internal static readonly List<string> BuildScenes = new List<string> { "Start", "Logo", "Loading", "Main_menu", "Level1", "Level2", "Level3", "Error" };

        internal static readonly string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static bool QuitRequested;

        // The static methods marked [RuntimeInitializeOnLoadMethod] in the given assemblies (all loaded non-system assemblies if none are given).
        private static List<MethodInfo> FindHooks(Assembly[] assemblies)
        {
            List<MethodInfo> hooks = new List<MethodInfo>();
            if (assemblies == null || assemblies.Length == 0) assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in assemblies)
            {
                string an = asm.GetName().Name;
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib") continue;
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = Array.FindAll(e.Types, t => t != null);
                }
                // Unity leaves the order within a load type open; here it is fixed: by type name, then method name.
                Array.Sort(types, (x, y) => string.CompareOrdinal(x.FullName, y.FullName));
                foreach (Type t in types)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)) && m.GetParameters().Length == 0 && !m.ContainsGenericParameters) hooks.Add(m);
                    }
                }
            }
            return hooks;
        }

        // Calls the hooks of the given load type.
        private static void RunHooks(List<MethodInfo> hooks, RuntimeInitializeLoadType type)
        {
            foreach (MethodInfo m in hooks)
            {
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType != type) continue;
                try
                {
                    m.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        // BeforeSceneLoad hooks; build scene 0 opened as the active scene and filled by createFirstScene; then the AfterSceneLoad hooks.
        public static void Boot(Action createFirstScene, params Assembly[] assemblies)
        {
            List<MethodInfo> hooks = FindHooks(assemblies);
            RunHooks(hooks, RuntimeInitializeLoadType.BeforeSceneLoad);
            Engine.EnsureScene();
            if (createFirstScene != null)
            {
                try
                {
                    createFirstScene();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            RunHooks(hooks, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        // One frame: pending scene loads, Start, Update, invokes and coroutines due, LateUpdate, WaitForEndOfFrame, end-of-frame destroys.
        public static void Frame() { Engine.Frame(); }

        // Runs frames until maxFrames, until nothing is left to run (Idle) or until the game quits; returns the frames run.
        public static int Run(int maxFrames)
        {
            int frames = 0;
            while (frames < maxFrames && !QuitRequested)
            {
                Frame();
                frames++;
                if (Engine.Idle) break;
            }
            if (QuitRequested) Quit();
            return frames;
        }

        public static void Pause(bool paused) { Engine.SendToAll("OnApplicationPause", paused); }

        public static void Quit()
        {
            QuitRequested = true;
            if (s_QuitSent) return;
            s_QuitSent = true;
            Engine.SendToAll("OnApplicationQuit");
        }

        // For tests: destroys every object and scene, clears DontDestroyOnLoad, the log handlers, the device and the trigger overlaps, and sets time back to 0.
        public static void Reset()
        {
            Engine.Reset();
            Device.Reset();
            Physics.Reset();
            Resources.ClearCache();
            Application.ClearLogHandlers();
            Debug.logger.logEnabled = true;
            QuitRequested = false;
            s_QuitSent = false;
        }
    }
}
