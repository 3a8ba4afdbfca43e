using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static hub for game speed and scene loading. Time.timeScale is always the product of every entry
/// in TimeScaleModifiers, so callers add or remove keyed factors instead of writing timeScale
/// directly.
/// </summary>
public static class GameManager
{
    /// <summary>
    /// Negative key keeps the slow-motion factor apart from user keys, which are expected to be
    /// positive.
    /// </summary>
    private const int MODIFIER_BULLET_TIME = -1;
    /// <summary>
    /// Key 0 holds the pause factor; its presence alone is what IsPaused reports.
    /// </summary>
    private const int MODIFIER_PAUSE = 0;

    public static Action OnBeforeLevelLoaded;
    public static event Action OnPause = delegate () { };
    public static event Action OnResume = delegate () { };
    public static Action OnLevelLoadStarted = delegate () { };

    public static float pausedTimeScale;
    public static bool s_isLoadingLevel;

    public static string NextScene;
    public static int NextSceneID;
    public static bool IsMultiple;
    public static string[] NextScenes = null;
    public static int[] NextScenesID = null;

    private static Dictionary<int, float> TimeScaleModifiers = new Dictionary<int, float>();
    private static Coroutine bulletCoroutine;
    private static IEnumerator frameEnumerator;
    private static IEnumerator scaledframeEnumerator;
    private static IEnumerator backwardFrameEnumerator;
    private static ActionTweenRunner pauseTweenRunner = new ActionTweenRunner();
    private static ActionTweenRunner modifierTweenRunner = new ActionTweenRunner();

    private static void HandleInterfaces()
    {
        if (OnBeforeLevelLoaded != null)
        {
            OnBeforeLevelLoaded();
        }
    }

    [RuntimeInitializeOnLoadMethod]
    private static void Init()
    {
        Debug.Log("Init GameManager");

        // Unsubscribing first keeps the handler single if Init runs more than once.
        CoroutineHandler.OnLevelWasLoadedEvent -= OnLevelWasLoaded;
        CoroutineHandler.OnLevelWasLoadedEvent += OnLevelWasLoaded;

        pausedTimeScale = 1;
    }

    public static bool isLoadingLevel
    {
        get
        {
            return s_isLoadingLevel;
        }
    }

    public static bool IsPaused
    {
        get
        {
            return TimeScaleModifiers.ContainsKey(MODIFIER_PAUSE);
        }
    }

    public static float RealUnscaledDeltaTime
    {
        get
        {
            // Zero while paused, so timers driven by this stop advancing even though unscaled time
            // keeps running.
            return IsPaused ? 0 : Time.unscaledDeltaTime;
        }
    }

    public static void Pause()
    {
        // Pausing twice is a no-op, so one Resume always undoes any number of Pause calls.
        if (TimeScaleModifiers.ContainsKey(MODIFIER_PAUSE) && !pauseTweenRunner.isRunning)
        {
            return;
        }
        pauseTweenRunner.Stop();
        TimeScaleModifiers[MODIFIER_PAUSE] = 0;
        UpdateTimeScale();

        OnPause();
    }
    private static float ConvertTimeScaleToFixeDeltaTime()
    {
        return Time.timeScale / 50f;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key; remove the old modifier before adding it again.
    /// </summary>
    public static void AddTimeScaleModifier(int key, float value)
    {
        TimeScaleModifiers.Add(key, value);
        UpdateTimeScale();
    }
    public static void RemoveTimeScaleModifier(int key)
    {
        // Removing a missing key is harmless and still recomputes the scale.
        TimeScaleModifiers.Remove(key);
        UpdateTimeScale();
    }
    public static void ChangeTimeScaleModifier(int key, float value)
    {
        TimeScaleModifiers[key] = value;
        UpdateTimeScale();
    }
    /// <summary>
    /// Fades the modifier from one value to another over unscaled seconds, ending exactly at to.
    /// </summary>
    public static void LerpTimeModifier(int key, float from, float to, float duration)
    {
        ActionTween.Start(ref modifierTweenRunner, (float x) => ChangeTimeScaleModifier(key, Mathf.Lerp(from, to, x)), duration, () => ChangeTimeScaleModifier(key, to), true);
    }

    /// <summary>
    /// NegativeInfinity means resume at once; any other value fades the pause factor from 0 up to 1
    /// over that many seconds.
    /// </summary>
    public static void Resume(float time = float.NegativeInfinity)
    {
        if (!TimeScaleModifiers.ContainsKey(MODIFIER_PAUSE))
        {
            return;
        }
        // During a fade the pause key stays present, so IsPaused stays true until the tween
        // completes. OnResume fires at the start of the fade, not its end.
        if (time > float.NegativeInfinity)
        {
            ActionTween.Start(ref pauseTweenRunner, (float x) =>
            {
                TimeScaleModifiers[MODIFIER_PAUSE] = x;
                UpdateTimeScale();
            }, time, () =>
            {
                TimeScaleModifiers.Remove(MODIFIER_PAUSE);
                UpdateTimeScale();
            }, true);
        }
        else
        {
            TimeScaleModifiers.Remove(MODIFIER_PAUSE);
            UpdateTimeScale();
        }
        OnResume();
    }

    public static void UpdateTimeScale(float mod = 1)
    {
        // Example: pause fading at 0.5 with slow motion at 0.2 gives timeScale 0.1. Any zero
        // factor freezes time.
        float totalTimeScale = mod;
        foreach (int key in TimeScaleModifiers.Keys)
        {
            totalTimeScale *= TimeScaleModifiers[key];
        }
        Time.timeScale = totalTimeScale;
    }

    public static void SetDefault()
    {
        // The tween is stopped first so a pending fade cannot write the pause key back after the
        // clear.
        pauseTweenRunner.Stop();
        if (bulletCoroutine != null)
        {
            CoroutineHandler.Instance.StopCoroutine(bulletCoroutine);
            bulletCoroutine = null;
        }
        Time.timeScale = 1f;
        pausedTimeScale = 1;
        TimeScaleModifiers.Clear();
        UpdateTimeScale();
    }

    public static void LoadLevel(int id, float waitTime = 0f, Action action = null, bool saveContent = true)
    {
        // The flag is only cleared by the loading coroutine's completion callback, so it stays
        // true through any wait time.
        s_isLoadingLevel = true;
        OnLevelLoadStarted();

        if (waitTime > 0)
        {
            CoroutineHandler.Instance.StartCoroutine(LoadLevelEnumerator(id, waitTime, action, saveContent));
        }
        else
        {
            LoadWithID(id, action, saveContent);
        }
    }

    public static void LoadLevel(string name, float waitTime = 0f, Action action = null, bool saveContent = true)
    {
        s_isLoadingLevel = true;
        OnLevelLoadStarted();

        if (waitTime > 0)
        {
            CoroutineHandler.Instance.StartCoroutine(LoadLevelEnumerator(name, waitTime, action, saveContent));
        }
        else
        {
            LoadWithName(name, action, saveContent);
        }
    }

    public static void LoadLevel(int[] ids, float waitTime = 0f, Action action = null, bool saveContent = true)
    {
        s_isLoadingLevel = true;
        OnLevelLoadStarted();

        if (waitTime > 0)
        {
            CoroutineHandler.Instance.StartCoroutine(LoadLevelEnumerator(ids, waitTime, action, saveContent));
        }
        else
        {
            LoadWithIDs(ids, action, saveContent);
        }
    }

    public static void LoadLevel(string[] names, float waitTime = 0f, Action action = null, bool saveContent = true)
    {
        s_isLoadingLevel = true;
        OnLevelLoadStarted();

        if (waitTime > 0)
        {
            CoroutineHandler.Instance.StartCoroutine(LoadLevelEnumerator(names, waitTime, action, saveContent));
        }
        else
        {
            LoadWithNames(names, action, saveContent);
        }
    }

    public static void ReloadLevel()
    {
        // Reload repeats the last multi-scene request by whichever array was stored; single loads
        // use the active scene's name rather than NextScene.
        if (IsMultiple)
        {
            if (NextScenes == null)
                LoadLevel(NextScenesID);
            else
                LoadLevel(NextScenes);
        }
        else
        {
            LoadLevel(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Order matters: listeners run and storage is saved before caches and assets are dropped and
    /// memory is collected.
    /// </summary>
    public static void BetweenSceneLoad(bool saveStorageManager = false)
    {
        HandleInterfaces();

        if (saveStorageManager)
        {
            StorageManager.SaveAll();
        }

        AudioManager.ClearCaches();
        AssetBundles.OnSceneChanged();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static IEnumerator LoadLevelEnumerator(string name, float waitTime, Action action, bool saveContent)
    {
        yield return CoroutineHandler.WaitForSeconds(waitTime, true);

        LoadWithName(name, action, saveContent);
    }

    private static void LoadWithName(string name, Action action, bool saveContent)
    {
        // The caller's action runs before the Next* fields change, so it still sees the previous
        // request.
        if (action != null)
        {
            action();
        }

        // Exactly one of name or ID stays valid; the other is reset to -1 or null.
        NextSceneID = -1;
        NextScene = name;
        IsMultiple = false;

        CoroutineHandler.Instance.StartCoroutine(LoadingHandler.LoadingCoroutine(name, () => { s_isLoadingLevel = false; }, saveContent));
    }

    public static IEnumerator LoadLevelEnumerator(int id, float waitTime, Action action, bool saveContent)
    {
        yield return CoroutineHandler.WaitForSeconds(waitTime, true);

        LoadWithID(id, action, saveContent);
    }

    private static void LoadWithID(int id, Action action, bool saveContent)
    {
        if (action != null)
        {
            action();
        }

        NextScene = null;
        NextSceneID = id;
        IsMultiple = false;

        CoroutineHandler.Instance.StartCoroutine(LoadingHandler.LoadingCoroutine(id, () => { s_isLoadingLevel = false; }, saveContent));
    }

    public static IEnumerator LoadLevelEnumerator(string[] names, float waitTime, Action action, bool saveContent)
    {
        yield return CoroutineHandler.WaitForSeconds(waitTime, true);

        LoadWithNames(names, action, saveContent);
    }

    private static void LoadWithNames(string[] names, Action action, bool saveContent)
    {
        if (action != null)
        {
            action();
        }
        NextScenesID = null;
        NextScenes = names;
        IsMultiple = true;

        CoroutineHandler.Instance.StartCoroutine(LoadingHandler.LoadingCoroutine(names, () => { s_isLoadingLevel = false; }, saveContent));
    }

    public static IEnumerator LoadLevelEnumerator(int[] ids, float waitTime, Action action, bool saveContent)
    {
        yield return CoroutineHandler.WaitForSeconds(waitTime, true);

        LoadWithIDs(ids, action, saveContent);
    }

    private static void LoadWithIDs(int[] ids, Action action, bool saveContent)
    {
        if (action != null)
        {
            action();
        }
        NextScenes = null;
        NextScenesID = ids;
        IsMultiple = true;

        CoroutineHandler.Instance.StartCoroutine(LoadingHandler.LoadingCoroutine(ids, () => { s_isLoadingLevel = false; }, saveContent));
    }

    public static void BulletTime(float scale, float fadeDuration, Action<float> action = null, Action onFinish = null)
    {
        BulletTime(scale, fadeDuration, MODIFIER_BULLET_TIME, action, onFinish);
    }

    /// <summary>
    /// Duration below zero keeps slow motion on until the next call; otherwise the total time
    /// includes both fades.
    /// </summary>
    public static void BulletTime(float scale, float fadeDuration, float duration, Action<float> action = null, Action onFinish = null)
    {
        // A new call fades from wherever the current slow motion stands, avoiding a jump back to
        // full speed.
        float timeScale = 1;
        if (TimeScaleModifiers.ContainsKey(MODIFIER_BULLET_TIME))
        {
            timeScale = TimeScaleModifiers[MODIFIER_BULLET_TIME];
            TimeScaleModifiers.Remove(MODIFIER_BULLET_TIME);
            UpdateTimeScale();
        }

        if (bulletCoroutine != null)
        {
            CoroutineHandler.Instance.StopCoroutine(bulletCoroutine);
        }

        bulletCoroutine = CoroutineHandler.Instance.StartCoroutine(BulletTimeEnumerator(timeScale, scale, fadeDuration, duration, action, onFinish));
    }

    private static IEnumerator BulletTimeEnumerator(float startScale, float targetScale, float fadeDuration, float duration, Action<float> action = null, Action onFinish = null)
    {
        // Only slowing down is supported; targets above 1 are clamped to 1.
        targetScale = Mathf.Clamp01(targetScale);
        TimeScaleModifiers.Add(MODIFIER_BULLET_TIME, startScale);
        // Example: duration 3 with fade 1 gives 2 seconds at the target scale, including the fade
        // in, then a 1 second fade out.
        float waitDelay = Mathf.Max(0, duration - fadeDuration);

        float elapsedTime = 0;
        while (elapsedTime < fadeDuration)
        {
            // Unscaled time is used because scaled time would itself shrink as the scale drops; a
            // pause freezes the effect.
            elapsedTime += RealUnscaledDeltaTime;
            // A zero fade duration yields NaN here, but the loop never runs in that case.
            float percentage = Mathf.Clamp01(elapsedTime / fadeDuration);
            TimeScaleModifiers[MODIFIER_BULLET_TIME] = Mathf.Lerp(startScale, targetScale, percentage);
            UpdateTimeScale();
            if (action != null)
            {
                action(elapsedTime);
            }
            yield return null;
        }
        TimeScaleModifiers[MODIFIER_BULLET_TIME] = targetScale;
        UpdateTimeScale();
        if (action != null)
        {
            action(elapsedTime);
        }

        // Reached only for finite durations; the modifier is removed after the fade out so the
        // scale returns to exactly 1.
        if (duration >= 0)
        {
            while (elapsedTime < waitDelay)
            {
                elapsedTime += RealUnscaledDeltaTime;
                if (action != null)
                {
                    action(elapsedTime);
                }
                yield return null;
            }

            float currentTime = 0;
            while (currentTime < fadeDuration)
            {
                currentTime += RealUnscaledDeltaTime;
                elapsedTime += RealUnscaledDeltaTime;
                float percentage = Mathf.Clamp01(currentTime / fadeDuration);
                TimeScaleModifiers[MODIFIER_BULLET_TIME] = Mathf.Lerp(targetScale, 1, percentage);
                UpdateTimeScale();
                if (action != null)
                {
                    action(elapsedTime);
                }
                yield return null;
            }

            TimeScaleModifiers.Remove(MODIFIER_BULLET_TIME);
            UpdateTimeScale();
            if (action != null)
            {
                action(elapsedTime);
            }
        }

        if (onFinish != null)
        {
            onFinish();
        }
        // Cleared only on a normal finish; a stopped coroutine leaves the reference for the next
        // call to stop again.
        bulletCoroutine = null;
    }

    #region Frame Enumerator
    /// <summary>
    /// The callback gets elapsed unscaled seconds each frame and exactly duration on the last call,
    /// even after an overshoot.
    /// </summary>
    public static void FrameEnumerator(float duration, Action<float> action = null)
    {
        frameEnumerator = FrameEnumeratorImpl(duration, action);
        CoroutineHandler.Instance.StartCoroutine(frameEnumerator);
    }

    public static IEnumerator FrameEnumeratorImpl(float duration, Action<float> action = null)
    {
        float t = 0;
        while (t < duration)
        {
            t += RealUnscaledDeltaTime;
            if (action != null)
            {
                action(t);
            }
            yield return null;
        }
        t = duration;
        if (action != null)
        {
            action(t);
        }

        frameEnumerator = null;
    }
    #endregion

    #region Scaled Frame Enumerator
    /// <summary>
    /// Like FrameEnumerator but driven by Time.deltaTime, so it slows with slow motion and halts
    /// under timeScale 0.
    /// </summary>
    public static void ScaledFrameEnumerator(float duration, Action<float> action = null)
    {
        scaledframeEnumerator = ScaledFrameEnumeratorImpl(duration, action);
        CoroutineHandler.Instance.StartCoroutine(scaledframeEnumerator);
    }

    public static IEnumerator ScaledFrameEnumeratorImpl(float duration, Action<float> action = null)
    {
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            if (action != null)
            {
                action(t);
            }
            yield return null;
        }
        t = duration;
        if (action != null)
        {
            action(t);
        }

        scaledframeEnumerator = null;
    }
    #endregion

    #region BackwardFrame Enumerator
    /// <summary>
    /// Counts from duration down, ending with a final call of exactly 0.
    /// </summary>
    public static void BackwardFrameEnumerator(float duration, Action<float> action = null)
    {
        backwardFrameEnumerator = BackwardFrameEnumeratorImpl(duration, action);
        CoroutineHandler.Instance.StartCoroutine(backwardFrameEnumerator);
    }

    public static IEnumerator BackwardFrameEnumeratorImpl(float duration, Action<float> action = null)
    {
        float t = duration;
        while (t > 0)
        {
            t -= RealUnscaledDeltaTime;
            if (action != null)
            {
                action(t);
            }
            yield return null;
        }
        t = 0;
        if (action != null)
        {
            action(t);
        }

        backwardFrameEnumerator = null;
    }
    #endregion
    /// <summary>
    /// Every scene load drops pause, slow motion and all custom modifiers.
    /// </summary>
    private static void OnLevelWasLoaded()
    {
        SetDefault();
    }
}
