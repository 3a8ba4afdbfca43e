using UnityEngine;
using System.Collections;

/// <summary>
/// A class to easily handle animations. Add animations to GameObject, Set name you want to play.
/// </summary>
/// 
[System.Serializable]
public class AnimationEntry
{
    [System.NonSerialized]
    /// <summary>
    /// Animation won't be played if this is turned on. It'll then return false always when you call play.
    /// </summary>
    public bool ForceStopAnimation = false;

    /// <summary>
    /// Animation name
    /// </summary>
    public string AnimationName;
    public string[] AnimationNames;

    public string CurrentAnimName
    {
        get
        {
            // A random name is chosen once and then kept for as long as this entry lives.
            if (string.IsNullOrEmpty(m_currentAnimName))
            {
                // An empty names array falls back to AnimationName; a null array throws.
                if (AnimationNames.Length == 0)
                {
                    return m_currentAnimName = AnimationName;
                }
                m_currentAnimName = AnimationNames.Random();
            }
            return m_currentAnimName;
        }
    }

    public AnimationState CurrentAnimState
    {
        get
        {
            return cachedAnimation[CurrentAnimName];
        }
    }

    public bool IsPlaying()
    {
        return cachedAnimation.IsPlaying(CurrentAnimName);
    }

    /// <summary>
    /// Animation the entries rely on
    /// </summary>
    public Animation cachedAnimation;

    /// <summary>
    /// Cross Fade Duration
    /// </summary>
    public float CrossfadeDuration = 0.3f;

    public ParticleSystem[] Particle;

    /// <summary>
    /// Sound to be played with bone
    /// </summary>
    public SoundEntry SoundEntry;

    float cachedSpeed = 1;

    string m_currentAnimName;
    private AnimationState currentState;

    public IEnumerator WaitForFinish()
    {
        while (cachedAnimation.IsPlaying(CurrentAnimName))
            yield return null;
    }

    bool lengthCached = false;
    float length;
    public float Length
    {
        get
        {
            // Cached on the first read, so a clip that changes later keeps the old length. If no
            // animation exists, the length stays 0.
            if (!lengthCached)
            {
                if (AnimationExist())
                    length = cachedAnimation[CurrentAnimName].length;
                lengthCached = true;
            }

            return length;
        }
    }

    public bool PlaySound(Transform transform = null)
    {
        if (SoundEntry.Enabled)
        {
            SoundEntry.Play(transform);
            return true;
        }
        return false;
    }

    public void StopSound()
    {
        SoundEntry.Stop();
    }

    /// <summary>
    /// Blend towards target weight
    /// </summary>
    /// <param name="targetWeight"></param>
    public void Blend(float targetWeight)
    {
        if (ForceStopAnimation)
            return;

        if (AnimationExist())
            cachedAnimation.Blend(CurrentAnimName, targetWeight);
    }

    /// <summary>
    /// Main play method
    /// </summary>
    /// <param name="layer"></param>
    /// <param name="CrossFade"></param>
    /// <param name="Queued"></param>
    public bool PlayAnimation(int layer, bool CrossFade = false, bool Queued = false)
    {
        if (ForceStopAnimation)
            return false;

        if (AnimationExist())
            cachedAnimation[CurrentAnimName].layer = layer;
        return PlayAnimation(CrossFade, Queued, true);
    }

    /// <summary>
    /// Main play method
    /// </summary>
    /// <param name="layer"></param>
    /// <param name="CrossFade"></param>
    /// <param name="Queued"></param>
    public bool PlayAnimation(bool CrossFade = false, bool Queued = false, bool Playsound = true)
    {
        if (ForceStopAnimation)
            return false;

        // Cleared first; only the queued paths return a state whose speed later calls to SetSpeed
        // can change.
        currentState = null;
        // Sound and particles play even when no animation name is set.
        if (Playsound) PlaySound(cachedAnimation.transform);

        PlayParticle();

        if (AnimationExist())
        {
            if (CrossFade && Queued)
            {
                currentState = cachedAnimation.CrossFadeQueued(CurrentAnimName, CrossfadeDuration);
                // Queued states are copies, so the stored speed is applied to them explicitly.
                currentState.speed = cachedSpeed;
            }
            else if (CrossFade)
                cachedAnimation.CrossFade(CurrentAnimName, CrossfadeDuration);
            else if (Queued)
            {
                currentState = cachedAnimation.PlayQueued(CurrentAnimName);
                currentState.speed = cachedSpeed;
            }
            else
                cachedAnimation.Play(CurrentAnimName);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Do sampling, the result of blending effect changes
    /// </summary>
    public bool Sample()
    {
        if (ForceStopAnimation)
            return false;

        if (AnimationExist())
        {
            // Stop, then play and enable the clip so that Sample poses only this clip at its first
            // frame. Disabling it afterwards leaves the object frozen in that pose.
            cachedAnimation.Stop();
            cachedAnimation.Play(CurrentAnimName);
            cachedAnimation[CurrentAnimName].enabled = true;
            cachedAnimation[CurrentAnimName].normalizedTime = 0;
            cachedAnimation.Sample();
            cachedAnimation[CurrentAnimName].enabled = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Do sampling, the result of blending effect changes
    /// </summary>
    public bool SampleEnd()
    {
        if (ForceStopAnimation)
            return false;

        if (AnimationExist())
        {
            cachedAnimation.Stop();
            cachedAnimation.Play(CurrentAnimName);
            cachedAnimation[CurrentAnimName].enabled = true;
            cachedAnimation[CurrentAnimName].normalizedTime = 1;
            cachedAnimation.Sample();
            cachedAnimation[CurrentAnimName].enabled = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Randomize animation time to do sampling.
    /// </summary>
    public void Random()
    {
        cachedAnimation[CurrentAnimName].normalizedTime = UnityEngine.Random.Range(0, 1f);
    }

    public bool AnimationExist()
    {
        return !string.IsNullOrEmpty(CurrentAnimName);
    }

    public void PlayParticle(int? particlecount = null)
    {
        for (int i = 0; i < Particle.Length; i++)
        {
            // Looping systems or systems with emission turned off get one burst, defaulting to
            // maxParticles. Others play normally.
            if (Particle[i].loop || !Particle[i].emission.enabled)
                Particle[i].Emit(particlecount.HasValue ? particlecount.Value : Particle[i].maxParticles);
            else
                Particle[i].Play();
        }
    }

    public void SetSpeed(float speed)
    {
        // Stored even when no animation exists, so later queued plays pick it up.
        cachedSpeed = speed;

        if (!string.IsNullOrEmpty(CurrentAnimName))
        {
            if (currentState == null)
                cachedAnimation[CurrentAnimName].speed = speed;
            else
                currentState.speed = speed;
        }
    }

    public float GetSpeed()
    {
        return (cachedAnimation[CurrentAnimName].speed);
    }

    public void SetWeight(float w)
    {
        if (AnimationExist())
            cachedAnimation[CurrentAnimName].weight = w;
    }

    public void RollToEnd()
    {
        cachedAnimation[CurrentAnimName].time = cachedAnimation[CurrentAnimName].length;
    }

    public void PrintPlayigAnimations(Animation anim)
    {
        string button = string.Empty;
        foreach (AnimationState iter in anim)
        {
            button += anim.IsPlaying(iter.name) ? iter.name + " / " : string.Empty;
        }

        Debug.Log(button);
    }
}
