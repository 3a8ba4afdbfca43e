/*
 * Transform effects run as coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public static class TransformExtension
{
    /// <summary>
    /// Shakes the local position for duration seconds (unscaled time): every interval seconds it
    /// jumps to a random offset within amountX/amountY, which shrinks to nothing by the end. The
    /// position is put back and onFinish called at the end.
    /// </summary>
    public static IEnumerator Shake(this Transform transform, float duration, float amountX, float amountY, float interval, Action onFinish)
    {
        Vector3 origin = transform.localPosition;
        float time = 0f;
        float nextMove = 0f;

        while (time < duration)
        {
            if (time >= nextMove)
            {
                float strength = 1f - time / duration;
                transform.localPosition = origin + new Vector3(UnityEngine.Random.Range(-amountX, amountX) * strength, UnityEngine.Random.Range(-amountY, amountY) * strength, 0f);
                nextMove = time + interval;
            }
            yield return null;
            time += Time.unscaledDeltaTime;
        }

        transform.localPosition = origin;
        if (onFinish != null)
        {
            onFinish();
        }
    }
}
