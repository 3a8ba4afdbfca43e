/*
 * Wraps a duration, an optional per-step action and an optional finish callback into a tween and
 * hands it to an ActionTweenRunner, which reports the progress fraction back through TweenValue
 * and calls Finished at the end. Every Start fills a null runner reference from the pool;
 * overloads taking no runner use a fresh pooled one and CoroutineHandler.Instance as host. The
 * struct is boxed when passed to the runner, so its settings are fixed at Start.
 */
using UnityEngine;
using System;

public struct ActionTween : ITweenValue
{
    private float m_Duration;

    private bool m_IgnoreTimeScale;

    private Action<float> action;

    private bool m_late;

    public float duration
    {
        get { return m_Duration; }
        set { m_Duration = value; }
    }

    public bool ignoreTimeScale
    {
        get { return m_IgnoreTimeScale; }
        set { m_IgnoreTimeScale = value; }
    }

    /// <summary>
    /// No Start method here sets this, so their tweens register for plain updates rather than late
    /// ones.
    /// </summary>
    public bool late
    {
        get { return m_late; }
        set { m_late = value; }
    }

    private Action finishAction;

    /// <summary>
    /// Receives 0 to 1 for a positive duration and 1 to 0 for a negative one; the first Start sets
    /// no action, so that tween only times its finish callback.
    /// </summary>
    public void TweenValue(float floatPercentage)
    {
        if (!ValidTarget())
            return;

        if (action != null)
        {
            action(floatPercentage);
        }
    }

    public bool ValidTarget()
    {
        return true;
    }

    public void Finished()
    {
        if (finishAction != null)
            finishAction();
    }

    // BASIC TWEENING
    public static void Start(RalroRoBehaviour mono, ref ActionTweenRunner tweenRunner, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        // A non-null runner is reused, so any tween it is running is replaced; a pooled one is
        // written back through ref so the caller can Stop it later.
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.finishAction = onfinish;

        tweenRunner.Init(mono);
        tweenRunner.StartTween(tween);
    }

    // CUSTOM ACTION TWEENING
    public static void Start(MonoBehaviour mono, ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true, bool continuous = false)
    {
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();
        // OR-ing keeps continuous on until Reset clears it when the runner returns to the pool;
        // while it is on, each new tween resumes from the runner's last percentage.
        tweenRunner.continuous |= continuous;

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        tweenRunner.Init(mono);
        tweenRunner.StartTween(tween);
    }

    public static void Start(ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        tweenRunner.Init();
        tweenRunner.StartTween(tween);
    }

    // TWEEN COROUTINE
    public static Coroutine StartCoroutine(MonoBehaviour mono, ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        tweenRunner.Init(mono);
        // The coroutine yields until the runner's job token stops running, so callers can wait on
        // it.
        return tweenRunner.StartTweenCoroutine(tween);
    }

    public static void Start(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        // The runner lives only in this local, so the caller cannot stop the tween; it returns to
        // the pool when it finishes.
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        Start(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static void StartSkippable(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        // Set before Start, which keeps a non-null runner; a click or key press then jumps the
        // tween straight to its end value.
        tweenRunner.skippable = true;
        Start(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static void Start(MonoBehaviour mono, Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        Start(mono, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static Coroutine StartCoroutine(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        return StartCoroutine(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static Coroutine StartCoroutineSkippable(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        tweenRunner.skippable = true;
        return StartCoroutine(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }
}
