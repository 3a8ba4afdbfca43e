using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

public static class LoadingHandler
{
    /// <summary>
    /// Custom yield instruction that keeps a coroutine waiting until every preload callback has
    /// reported back; with zero assets it finishes at once.
    /// </summary>
    public class PreloadScene : CustomYieldInstruction
    {
        public int TotalAssets;
        public float LoadedAssets;
        public Action OnFinished;

        public string Name;
        public Action<float, string> OnProgressChanged;

        /// <summary>
        /// Passed as the completion callback to each IPreload; each call adds one completed asset
        /// and reports a progress step of 1/TotalAssets, e.g. 0.25 per asset when there are four.
        /// </summary>
        public void OnAsyncCompleted()
        {
            LoadedAssets++;

            if (OnProgressChanged != null)
            {
                OnProgressChanged(1.0f / this.TotalAssets, this.Name);
            }
        }

        /// <summary>
        /// Unity polls this each frame; the wait ends once LoadedAssets reaches TotalAssets, so a
        /// preload that never calls back stalls the loading screen.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                return this.TotalAssets > this.LoadedAssets;
            }
        }
    }

    public const string GeneratedTypeName = "LoadingHandlerGenerated";
    public const string GeneratedFieldName = "IPreloadSingletons";

    private static bool s_TriedLoadIPreloadSingletons = false;
    private static IPreloadSingleton[] s_IPreloadSingletons;
    
    /// <summary>
    /// Lazy lookup, tried once: after the first attempt the flag stays set, so a later get returns
    /// what that attempt found (null if nothing) rather than searching again. Setting a value also
    /// marks the lookup as done.
    /// </summary>
    public static IPreloadSingleton[] IPreloadSingletons
    {
        get
        {
            if (s_IPreloadSingletons == null && s_TriedLoadIPreloadSingletons == false)
            {
                s_TriedLoadIPreloadSingletons = true;
                Debug.LogError("LoadingHandler: Failed to load from initiator!");

                var resolved = AssemblyTypeResolver.ResolveClassByName(
                    name => name == GeneratedTypeName
                );

                if (resolved != null)
                {
                    var func = resolved.GetField(GeneratedFieldName, BindingFlags.Public |
                                                                     BindingFlags.Static |
                                                                     BindingFlags.FlattenHierarchy);
                    s_IPreloadSingletons = (IPreloadSingleton[])func.GetValue(null);
                }
            }

            return s_IPreloadSingletons;
        }
        set
        {
            s_IPreloadSingletons = value;
            s_TriedLoadIPreloadSingletons = true;
        }
    }

    public static ILoadingGUI Interface;

    public static bool IsLoading { get { return GameManager.isLoadingLevel; } }

    /// <summary>
    /// Loads the "Loading" scene on its own, finds the first root object with an ILoadingGUI,
    /// optionally saves storage, preloads that scene and then the singletons, all before any target
    /// scene starts loading.
    /// </summary>
    private static IEnumerator Init(bool saveContent)
    {
        var async = SceneManager.LoadSceneAsync("Loading");

        yield return async;
        // The extra frame lets Awake run on the loading scene's objects before their components
        // are queried.
        yield return null; // Make sure Awake has been called on the scene.

        var loadingScene = SceneManager.GetSceneByName("Loading");

        var rootObjects = loadingScene.GetRootGameObjects();

        // Only root objects are searched; an ILoadingGUI on a child object is not found and
        // Interface stays null.
        for (int i = 0; i < rootObjects.Length; i++)
        {
            Interface = rootObjects[i].GetComponent<ILoadingGUI>();

            if (Interface != null)
            {
                break;
            }
        }

        if (Interface != null)
        {
            yield return Interface.Initialize();
        }

        if (saveContent)
        {
            StorageManager.SaveAll();
        }

        yield return Preload(loadingScene);

        GameManager.BetweenSceneLoad(false);

        yield return ProtoSync();
    }

    /// <summary>
    /// Preloads the singletons one after another, waiting for each callback before starting the
    /// next; with no singletons it just waits one frame.
    /// </summary>
    public static IEnumerator ProtoSync()
    {
        if (IPreloadSingletons == null)
        {
            yield return null;
            yield break;
        }

        for (int i = 0; i < IPreloadSingletons.Length; i++)
        {
            yield return PreloadSingleton(IPreloadSingletons[i]);
        }

        yield return null;
    }

    /// <summary>
    /// Blocks the coroutine until the singleton calls its completion callback; if it never does,
    /// loading never continues.
    /// </summary>
    public static IEnumerator PreloadSingleton(IPreloadSingleton singleton)
    {
        var finished = false;

        if (Interface != null)
        {
            Interface.OnProgressChanged(0.0f, singleton.Name);
        }

        singleton.AsyncPreload(() =>
        {
            Debug.Log("Finished: " + singleton);
            finished = true;
        });

        while (!finished)
        {
            yield return null;
        }
    }

    public static IEnumerator LoadingCoroutine(string name, Action onFinish, bool saveContent)
    {
        yield return Init(saveContent);

        // Order matters: the scene is loaded additively, its IPreload components finish, and only
        // then is it activated and the loading scene unloaded.
        yield return LoadSceneAdditive(name, Interface);

        yield return Preload(SceneManager.GetSceneByName(name), Interface);

        ActivateScene(SceneManager.GetSceneByName(name));

        if (Interface != null)
        {
            yield return Interface.OnFinish();
        }

        SceneManager.UnloadScene("Loading");

        onFinish();
    }

    /// <summary>
    /// Every scene is loaded and preloaded first; none is activated until all are ready, and the
    /// last one activated becomes the active scene.
    /// </summary>
    public static IEnumerator LoadingCoroutine(string[] names, Action onFinish, bool saveContent)
    {
        yield return Init(saveContent);

        for (int i = 0; i < names.Length; i++)
        {
            yield return LoadSceneAdditive(names[i], Interface);

            yield return Preload(SceneManager.GetSceneByName(names[i]), Interface);
        }

        for (int i = 0; i < names.Length; i++)
        {
            ActivateScene(SceneManager.GetSceneByName(names[i]));
        }

        if (Interface != null)
        {
            yield return Interface.OnFinish();
        }

        SceneManager.UnloadScene("Loading");

        onFinish();
    }

    /// <summary>
    /// Here id is a build index, and the loaded scene is looked up by that same build index.
    /// </summary>
    public static IEnumerator LoadingCoroutine(int id, Action onFinish, bool saveContent)
    {
        yield return Init(saveContent);

        yield return LoadSceneAdditive(id, Interface);

        yield return Preload(SceneManager.GetSceneByBuildIndex(id), Interface);

        ActivateScene(SceneManager.GetSceneByBuildIndex(id));

        if (Interface != null)
        {
            yield return Interface.OnFinish();
        }

        SceneManager.UnloadScene("Loading");

        onFinish();
    }

    public static IEnumerator LoadingCoroutine(int[] ids, Action onFinish, bool saveContent)
    {
        yield return Init(saveContent);

        for (int i = 0; i < ids.Length; i++)
        {
            yield return LoadSceneAdditive(ids[i], Interface);

            yield return Preload(SceneManager.GetSceneByBuildIndex(ids[i]), Interface);
        }

        for (int i = 0; i < ids.Length; i++)
        {
            ActivateScene(SceneManager.GetSceneByBuildIndex(ids[i]));
        }

        if (Interface != null)
        {
            yield return Interface.OnFinish();
        }

        SceneManager.UnloadScene("Loading");

        onFinish();
    }

    private static IEnumerator LoadSceneAdditive(string name, ILoadingGUI interf)
    {
        var async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);

        yield return LoadSceneAdditive(async, interf);
    }

    private static IEnumerator LoadSceneAdditive(int id, ILoadingGUI interf)
    {
        var async = SceneManager.LoadSceneAsync(id, LoadSceneMode.Additive);

        yield return LoadSceneAdditive(async, interf);
    }

    /// <summary>
    /// Reports progress as a delta since the last frame, e.g. 0.3 then 0.6 gives 0.3, so the GUI is
    /// expected to accumulate the values.
    /// </summary>
    private static IEnumerator LoadSceneAdditive(AsyncOperation async, ILoadingGUI interf)
    {
        float progress = 0f;

        while (!async.isDone)
        {
            if (interf != null)
            {
                interf.OnProgressChanged(async.progress - progress, "Loading");
            }

            progress = async.progress;

            yield return null;
        }
    }

    private static IEnumerator Preload(Scene scene, ILoadingGUI interf = null)
    {
        var preloads = new List<IPreload>();

        var rootObjects = scene.GetRootGameObjects();

        for (int i = 0; i < rootObjects.Length; i++)
        {
            // Passing true includes inactive children, so preloads in disabled objects also count
            // toward TotalAssets.
            preloads.AddRange(rootObjects[i].GetComponentsInChildren<IPreload>(true));
        }

        var preload = new PreloadScene();
        preload.TotalAssets = preloads.Count;

        if (interf != null)
        {
            preload.OnProgressChanged = interf.OnProgressChanged;
        }

        preload.Name = "Loading";

        // TotalAssets is set before any preload starts, so a callback that fires synchronously
        // still counts against the right total.
        for (int i = 0, count = preloads.Count; i < count; i++)
        {
            preloads[i].AsyncPreload(preload.OnAsyncCompleted);
        }

        yield return preload;
    }

    /// <summary>
    /// Makes the scene active for new objects and enables every root object.
    /// </summary>
    private static void ActivateScene(Scene scene)
    {
        SceneManager.SetActiveScene(scene);

        var rootObjects = scene.GetRootGameObjects();

        for (int i = 0; i < rootObjects.Length; i++)
        {
            rootObjects[i].SetActive(true);
        }
    }
}
