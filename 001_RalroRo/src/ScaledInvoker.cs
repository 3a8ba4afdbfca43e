using System.Collections;
using UnityEngine;

public class ScaledInvoker : BaseInvoker
{
    public ScaledInvoker(CoroutineHandler handler) : base(handler)
    {

    }

    /// <summary>
    /// Uses scaled time, so pausing through timeScale also holds back these invokes.
    /// </summary>
    protected override float currentTime
    {
        get { return Time.time; }
    }

    protected override IEnumerator InvokeEnumerator(float delay)
    {
        float t = 0;
        while (t < delay)
        {
            // Counts scaled deltaTime, so with timeScale 0 the delay never ends.
            t += Time.deltaTime;
            yield return null;
        }
        InvokeFinished();
    }
}
