using System.Collections;
using System;
using UnityEngine;

public static class EnumeratorExtension
{
    public static UnityEngine.YieldInstruction WaitForEndOfFrame = new WaitForEndOfFrame();

    /// <summary>
    /// Runs action each time more than delay seconds of scaled time have built up, starting again
    /// from zero after each call; t stays below delay, so this loops until stopped.
    /// </summary>
    public static IEnumerator RepeatScaledEnumerator(float delay, Action action)
    {
        float t = 0;
        while (t < delay)
        {
            t += Time.deltaTime;
            if (t > delay)
            {
                action();
                t = 0;
            }
            yield return null;
        }
    }

    public static IEnumerator RepeatUnscaledEnumerator(float delay, Action action)
    {
        float t = 0;
        while (t < delay)
        {
            t += Time.unscaledDeltaTime;
            if (t > delay)
            {
                action();
                t = 0;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Like the repeat, but the gap shrinks by delayDecreasePerCycle after each call and is clamped
    /// to [endDelay, startDelay]; with 2, 0.5, 0.25 the gaps run 2, 1.75, 1.5 … down to 0.5.
    /// </summary>
    public static IEnumerator PeriodicAcceleratingEnumerator(float startDelay, float endDelay, float delayDecreasePerCycle, Action action)
    {
        float t = 0;
        float delay = startDelay;
        while (t < delay)
        {
            t += Time.deltaTime;
            if (t > delay)
            {
                action();
                delay -= delayDecreasePerCycle;
                delay = Mathf.Clamp(delay, endDelay, startDelay);
                t = 0;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The action runs once, on the first frame after total scaled time reaches delay; a delay of
    /// zero or less runs it without waiting a frame.
    /// </summary>
    public static IEnumerator DelayedActionScaledEnumerator(float delay, Action action)
    {
        var t = 0f;
        while (t < delay)
        {
            t += Time.deltaTime;
            yield return null;
        }
        action();
    }

    public static IEnumerator DelayedActionUnscaledEnumerator(float delay, Action action)
    {
        var t = 0f;
        while (t < delay)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        action();
    }

    /// <summary>
    /// Passes progress t/delay in [0,1) each frame, then always a final 1; delay 0 makes
    /// denominator infinite but skips the loop, so only 1 is passed.
    /// </summary>
    public static IEnumerator PeriodicActionScaledEnumerator(float delay, Action<float> action)
    {
        float t = 0;
        float denominator = 1 / delay;
        while (t < delay)
        {
            action(t * denominator);
            t += Time.deltaTime;
            yield return null;
        }
        action(1);
    }

    public static IEnumerator PeriodicActionUnscaledEnumerator(float delay, Action<float> action)
    {
        float t = 0;
        float denominator = 1 / delay;
        while (t < delay)
        {
            action(t * denominator);
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        action(1);
    }

    /// <summary>
    /// Same progress calls as above, with endAction called right after the final 1.
    /// </summary>
    public static IEnumerator PeriodicActionWithCallbackScaledEnumerator(float delay, Action<float> action,
        Action endAction)
    {
        float t = 0;
        float denominator = 1 / delay;
        while (t < delay)
        {
            action(t * denominator);
            t += Time.deltaTime;
            yield return null;
        }
        action(1);
        endAction();
    }

    public static IEnumerator PeriodicActionWithCallbackUnscaledEnumerator(float delay, Action<float> action,
        Action endAction)
    {
        float t = 0;
        float denominator = 1 / delay;
        while (t < delay)
        {
            action(t * denominator);
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        action(1);
        endAction();
    }

}
