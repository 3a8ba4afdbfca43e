/*
 * Coroutine and sampling helpers for legacy Animation: wait until all playback stops, queue a clip
 * and wait, or pose an object at a clip's last frame.
 */
using UnityEngine;
using System.Collections;

public static class AnimationExtension
{
    public static IEnumerator Wait(this Animation animation)
    {
        // The do-while always yields at least one frame before checking isPlaying.
        do
        {
            yield return null;
        }
        while (animation.isPlaying);
    }

    public static IEnumerator WhilePlaying(this Animation animation, string animationName)
    {
        animation.PlayQueued(animationName);
        yield return animation.Wait();
    }

    public static bool SampleEnd(this Animation animation, string animationName)
    {
        if (animation[animationName])
        {
            animation.Stop();
            animation.Play(animationName);
            animation[animationName].enabled = true;
            animation[animationName].normalizedTime = 1;
            animation.Sample();
            animation[animationName].enabled = false;
            return true;
        }
        return false;
    }
}
