/*
 * Stop extensions for AudioSourceComp that ignore a null component and otherwise call
 * InternalStop, with or without a fade duration.
 */
using UnityEngine;

public static class AudioSourceCompExtension
{
    public static void Stop(this AudioSourceComp comp)
    {
        if (comp != null)
            comp.InternalStop();
    }


    public static void Stop(this AudioSourceComp comp, float fadeDuration)
    {
        if (comp != null)
            comp.InternalStop(fadeDuration);
    }
}
