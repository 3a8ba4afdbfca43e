/*
 * A pooled sound source handed out by AudioManager. Sound output is inert: the source counts as
 * playing for its item's length on unscaled time (for as long as it is not stopped when it loops).
 * Fades move volume over unscaled time.
 */
using UnityEngine;

public class AudioSourceComp : MonoBehaviour
{
    public AudioItem Item;
    public bool loop;
    public float panLevel;
    public float volume = 1f;

    private bool playing;
    private float startTime;

    private bool fading;
    private float fadeFrom;
    private float fadeTo;
    private float fadeStart;
    private float fadeDuration;
    private bool stopAfterFade;

    public bool isPlaying
    {
        get { return playing && (loop || Time.unscaledTime - startTime < Item.Length); }
    }

    /// <summary>
    /// Starts the item from its beginning at the given volume.
    /// </summary>
    public void Play(AudioItem item, float volume)
    {
        Item = item;
        loop = item.Loop;
        panLevel = 0f;
        this.volume = volume;
        fading = false;
        stopAfterFade = false;
        startTime = Time.unscaledTime;
        playing = true;
    }

    public void FadeIn(float duration, float targetVolume)
    {
        StartFade(0f, targetVolume, duration, false);
    }

    public void InternalStop()
    {
        fading = false;
        playing = false;
    }

    public void InternalStop(float fadeDuration)
    {
        if (fadeDuration > 0f && isPlaying)
        {
            StartFade(volume, 0f, fadeDuration, true);
        }
        else
        {
            InternalStop();
        }
    }

    private void StartFade(float from, float to, float duration, bool stop)
    {
        fadeFrom = from;
        fadeTo = to;
        fadeStart = Time.unscaledTime;
        fadeDuration = duration;
        stopAfterFade = stop;
        fading = true;
        volume = duration > 0f ? from : to;
    }

    private void Update()
    {
        if (!fading)
        {
            return;
        }

        float t = fadeDuration > 0f ? Mathf.Clamp01((Time.unscaledTime - fadeStart) / fadeDuration) : 1f;
        volume = Mathf.Lerp(fadeFrom, fadeTo, t);

        if (t >= 1f)
        {
            fading = false;
            if (stopAfterFade)
            {
                InternalStop();
            }
        }
    }
}
