using System.Collections;
using UnityEngine;

public class RepeatMover : RalroRoBehaviour
{
    public Vector3 TargetPosition;
    private Vector3 StartPosition;
    public float RepeatTime;
    public float WaitTime;
    public float Speed;

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        StartPosition = cachedTransform.localPosition;
        // Starts after RepeatTime and then repeats every RepeatTime seconds, whether or not the
        // last move has finished.
        InvokeRepeating("Pop", RepeatTime, RepeatTime);
    }

    public void Pop()
    {
        // Coroutines cannot start on an inactive object, so ticks while inactive are skipped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(PopCoroutine());
        }
    }

    /// <summary>
    /// t can overshoot 1 or drop below 0 on the last frame, and Lerp clamps it, so the end
    /// positions are exact.
    /// </summary>
    public IEnumerator PopCoroutine()
    {
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * Speed;
            cachedTransform.localPosition = Vector3.Lerp(StartPosition, TargetPosition, t);
            yield return null;
        }
        yield return new WaitForSeconds(WaitTime);
        while (t > 0)
        {
            t -= Time.deltaTime * Speed;
            cachedTransform.localPosition = Vector3.Lerp(StartPosition, TargetPosition, t);
            yield return null;
        }
    }
}
