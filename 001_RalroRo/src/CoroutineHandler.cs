using System;
using System.Collections;
using RalroRo.Attributes;
using UnityEngine;


[RalroRoSingleton(DontDestroyOnLoad = true)]
public class CoroutineHandler : RalroRoSingleton<CoroutineHandler> {
    private UnScaledInvoker UnScaledInvoker;

    private ScaledInvoker ScaledInvoker;

    public static event Action OnLevelWasLoadedEvent = () => { };

    public static event Action OnApplicationQuitEvent = () => { };

    public static event Action<bool> OnApplicationPauseEvent = (a) => { };

    public static event Action OnStart = () => { };

    /// <summary>
    /// This runs after the first scene loads, so the singleton and its invokers exist before any
    /// static call.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void Initialize() {
        Init();
    }

    public override void OnSingletonInitComplete() {
        base.OnSingletonInitComplete();



        UnScaledInvoker = new UnScaledInvoker(Instance);

        ScaledInvoker = new ScaledInvoker(Instance);
    }

    public override void Start() {
        base.Start();
        OnStart();
    }

    /// <summary>
    /// By default the delay ignores Time.timeScale. Pass unscaled = false to delay by game time.
    /// </summary>
    public static void Invoke(Action action, float delay, string name = "", bool unscaled = true) {
        Instance.invoke(action, delay, name, unscaled);
    }

    private void invoke(Action action, float delay, string name = "", bool unscaled = true) {
        if (unscaled) {
            UnScaledInvoker.Add(action, delay, name);
        } else {
            ScaledInvoker.Add(action, delay, name);
        }
    }

    public static void CancelMethodInvoke(string name) {
        Instance.cancelMethodInvoke(name);
    }

    private void cancelMethodInvoke(string name) {
        // Only named invokes can be cancelled, and an empty name does nothing.
        if (!string.IsNullOrEmpty(name)) {
            UnScaledInvoker.CancelMethod(name);
            ScaledInvoker.CancelMethod(name);
        }
    }

    public static Coroutine WaitForSeconds(float time, bool ignoreTimeScale) {
        return Instance.StartCoroutine(WaitForSecondsEnumerator(time, ignoreTimeScale));
    }

    public static IEnumerator WaitForSecondsOrClick(float time, bool ignoreTimeScale, Predicate<bool> clickAction) {
        return WaitForSecondsOrClickEnumerator(time, ignoreTimeScale, clickAction);
    }

    public static IEnumerator WaitForSecondsOrClick(float time, bool ignoreTimeScale) {
        // A left mouse press or a Return key press ends the wait early.
        return WaitForSecondsOrClickEnumerator(time, ignoreTimeScale, (a) => Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return));
    }

    public static Coroutine WaitForClick() {
        // The predicate keeps the coroutine waiting while no click has happened yet.
        return Instance.StartCoroutine(WaitForActionEnumerator((a) => { return !(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return)); }));
    }

    private static IEnumerator WaitForSecondsEnumerator(float time, bool ignoreTimeScale) {
        float t = 0;

        // Time is counted frame by frame, so the wait can overshoot by up to one frame. A zero or
        // negative time finishes on the first frame.
        while (t < time) {
            t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }
    }

    private static IEnumerator WaitForSecondsOrClickEnumerator(float time, bool ignoreTimeScale, Predicate<bool> clickAction) {
        float t = 0;

        while (t < time && !clickAction(true)) {
            t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }
    }

    public static Coroutine WaitForAction(Predicate<bool> waitPredicate, Action onFinishAction) {
        return Instance.StartCoroutine(WaitForActionEnumerator(waitPredicate, onFinishAction));
    }

    private static IEnumerator WaitForActionEnumerator(Predicate<bool> waitPredicate, Action onFinishAction = null) {
        // The coroutine keeps yielding while the predicate returns true, and runs onFinishAction
        // once it returns false.
        while (waitPredicate(true)) {
            yield return null;
        }

        if (onFinishAction != null) {
            onFinishAction();
        }
    }

    public override void OnApplicationPause(bool pauseStatus) {
        base.OnApplicationPause(pauseStatus);

        OnApplicationPauseEvent(pauseStatus);
    }

    public void OnApplicationQuit() {
        OnApplicationQuitEvent();
    }

    public void OnLevelWasLoaded(int level) {
        if (UnScaledInvoker != null) {
            UnScaledInvoker.Refresh();
        }

        if (ScaledInvoker != null) {
            ScaledInvoker.Refresh();
        }
        OnLevelWasLoadedEvent();
    }

    public static void ThrowException(string str) {
        Exception exception = new Exception(str);
        // The exception is thrown from a delayed call so it happens outside the caller's stack and
        // is reported as an unhandled log exception.
        Invoke(() => { throw exception; }, 1f);
    }
}
