/*
 * Steps one ITweenValue at a time through an ActionManager job: each call adds a frame's delta to
 * the elapsed time and reports the clamped fraction, and the final call cancels the job, reports
 * the end value, calls Finished and returns a pooled runner to the pool. Init must come before
 * StartTween, since it fixes the starting percentage.
 */
using UnityEngine;
using System;
using System.Collections;
using RalroRo.Helpers;
using ActionManagment;

public class ActionTweenRunner
{
    protected MonoBehaviour m_CoroutineContainer;
    protected JobCancellationToken token;
    public bool fromPool = false;
    public bool continuous = false;
    public bool skippable = false;

    /// <summary>
    /// One pool callback marks a runner fromPool and the other calls Reset, which leaves fromPool,
    /// the token and the last tween as they were.
    /// </summary>
    private static readonly ObjectPool<ActionTweenRunner> s_ActionTweenRunnerPool = new ObjectPool<ActionTweenRunner>(l => l.fromPool = true, l => l.Reset());

    public static ActionTweenRunner Get()
    {
        return s_ActionTweenRunnerPool.Get();
    }

    public static void Release(ActionTweenRunner toRelease)
    {
        s_ActionTweenRunnerPool.Release(toRelease);
    }

    public ActionTweenRunner() { }

    private bool m_isRunning = false;
    public bool isRunning { get { return m_isRunning; } }
    public float percentage = 0;

    private float startPercentage;
    private float duration;
    private float elapsedTime;
    private ITweenValue tweenInfo;

    public void Reset()
    {
        m_CoroutineContainer = null;
        continuous = false;
        skippable = false;

        m_isRunning = false;
        percentage = 0;
        startPercentage = 0;

        duration = 0;
        elapsedTime = 0;
    }

    /// <summary>
    /// Static delegates get the runner as their argument, so registering a tween allocates no
    /// closure.
    /// </summary>
    private static Action<ActionTweenRunner> ForwardUpdate = runner => runner.OnForwardUpdate();
    private static Action<ActionTweenRunner> RewindUpdate = runner => runner.OnRewindUpdate();

    private void OnForwardUpdate()
    {
        // Example: duration 0.5 with 0.2 s frames reports 0.4, 0.8 and 1.0, then the next call
        // sees 0.6 >= 0.5 and finishes. When skippable, a click or key press finishes at once.
        if (elapsedTime < duration && (!skippable || (!Input.GetMouseButtonDown(0) && !Input.anyKeyDown)))
        {
            elapsedTime += tweenInfo.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            percentage = Mathf.Clamp01(elapsedTime / duration);
            tweenInfo.TweenValue(percentage);
        }
        else
        {
            token.Cancel();
            percentage = 1;
            tweenInfo.TweenValue(1);
            m_isRunning = false;
            tweenInfo.Finished();
            // Finished may start a new tween on this same runner, making it run again; it must
            // then stay out of the pool.
            if (fromPool && !m_isRunning)
                Release(this);
        }
    }

    private void OnRewindUpdate()
    {
        if (elapsedTime < duration && (!skippable || (!Input.GetMouseButtonDown(0) && !Input.anyKeyDown)))
        {
            elapsedTime += tweenInfo.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            percentage = 1.0f - Mathf.Clamp01(elapsedTime / duration);
            tweenInfo.TweenValue(percentage);
        }
        else
        {
            token.Cancel();
            percentage = 0;
            tweenInfo.TweenValue(0);
            m_isRunning = false;
            tweenInfo.Finished();
            if (fromPool && !m_isRunning)
                Release(this);
        }
    }

    private static Action<object> ForwardLateUpdate = runner => ((ActionTweenRunner)runner).OnForwardUpdate();
    private static Action<object> RewindLateUpdate = runner => ((ActionTweenRunner)runner).OnRewindUpdate();

    /// <summary>
    /// With continuous set, the next tween resumes from the current percentage; Reset zeroes
    /// percentage, so a fresh pooled runner starts from 0.
    /// </summary>
    public void Init(MonoBehaviour coroutineContainer)
    {
        // Get Initial Percentage
        if (continuous)
            startPercentage = percentage;
        else
            startPercentage = 0;

        m_CoroutineContainer = coroutineContainer;
    }

    public void Init()
    {
        // Get Initial Percentage
        if (continuous)
            startPercentage = percentage;
        else
            startPercentage = 0;
    }


    public void StartTween(ITweenValue info)
    {
        // A runner that is still running has its job cancelled here; it is not released to the
        // pool because it is reused at once.
        if (isRunning)
        {
            token.Cancel();
            m_isRunning = false;
        }

        if (!info.ValidTarget())
            return;

        tweenInfo = info;
        m_isRunning = true;
        // The sign of the duration picks the direction; a duration of 0 takes the rewind branch
        // and its first update finishes at once, reporting 0.
        duration = Mathf.Abs(info.duration);

        if (info.duration > 0)
        {
            elapsedTime = duration * startPercentage;
            if (!tweenInfo.late)
                token = ActionManager.OnUpdate(ForwardUpdate, this);
            else
                token = ActionManager.OnLateUpdate(ForwardLateUpdate, this);
        }
        else
        {
            elapsedTime = 0;
            if (continuous)
                elapsedTime = duration * (1f - startPercentage);

            if (!tweenInfo.late)
                token = ActionManager.OnUpdate(RewindUpdate, this);
            else
                token = ActionManager.OnLateUpdate(RewindLateUpdate, this);
        }

    }


    public Coroutine StartTweenCoroutine(ActionTween info)
    {
        StartTween(info);
        // Needs the host set by Init(MonoBehaviour); Init() leaves any earlier host in place.
        return m_CoroutineContainer.StartCoroutine(Tempcoroutine());
    }

    IEnumerator Tempcoroutine()
    {
        while (token.isRunning)
            yield return null;
    }

    /// <summary>
    /// Ends without the final TweenValue or Finished call, and returns a pooled runner.
    /// </summary>
    public void Stop()
    {
        if (isRunning)
        {
            token.Cancel();
            m_isRunning = false;

            if (fromPool)
                Release(this);
        }
    }
}
