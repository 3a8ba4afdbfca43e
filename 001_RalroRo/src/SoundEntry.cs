/*
 * Describes one named sound with its own pitch, volume and pan, and plays it through AudioManager.
 * Play uses either the manager's settings for that name or this entry's own; PlayWithFade and
 * PlayOverlay build on the same playback, and the last started source is kept so Stop can halt it.
 * An entry whose name is empty or "None" never plays.
 */
using UnityEngine;
using System;

[Serializable]
public class SoundEntry
{
	public bool UseGlobalSettings = false;
	public string Name;
	[Range(0,1)]
	public float Pitch = 1;
	[Range(0,1)]
	public float Volume = 1;
    public AudioPan Pan;

    private bool? enabled;
    public bool Enabled
    {
        get
        {
            if(!enabled.HasValue)
                enabled = !String.IsNullOrEmpty(Name) && !Name.Equals("None");
            return enabled.Value;
        }
    }
    
    public AudioItem Item
    {
        get
        {
            // Searches the manager's item list by name on every read; nothing is cached.
            return AudioManager.Instance.AudioItems.Find(a => a.Name == Name);
        }
    }

    public float Length
    {
        get
        {
            return AudioManager.GetAudioItemLength(Name);
        }
    }

    AudioSourceComp m_AudioSourceComp;
	public AudioSourceComp Play(Transform trans = null)
	{
        if (Enabled) {
            if (UseGlobalSettings) {
                // With global settings the transform is passed only for items the manager marks as
                // 3D, so 2D items always play without a position.
                m_AudioSourceComp = AudioManager.PlaySound(Name, AudioManager.GetAudioItemIs3D(Name) ? trans : null);
            } else {
                switch (Pan) {
                // Auto falls through to the 2D case: it plays without a transform and with pan
                // level 0.
                case AudioPan.Auto:
                case AudioPan.Force2D:
                    m_AudioSourceComp = AudioManager.PlaySound(this, null);
                    m_AudioSourceComp.panLevel = 0;
                    break;
                case AudioPan.Force3D:
                    // Force3D with no transform plays nothing this call.
                    if (trans != null) {
                        m_AudioSourceComp = AudioManager.PlaySound(this, trans);
                        m_AudioSourceComp.panLevel = 1;
                    }
                    break;
                }
            }
        }
        // When nothing was started this call, this is the source from the previous play, or null
        // if there was none.
        return m_AudioSourceComp;
	}

	public AudioSourceComp PlayWithFade(Transform trans, float fadeDuration)
	{
		AudioSourceComp s = Play(trans);
		if (s != null && fadeDuration > 0)
		{
			// Fades up to full level, and only when a source came back and the duration is
			// positive.
			s.FadeIn(fadeDuration, 1f);
		}
		return s;
	}
    
    public AudioSourceComp PlayOverlay()
	{
        if (Enabled) {
            m_AudioSourceComp = AudioManager.PlayOverlay(this.Name, 0.3f);
        }
		return m_AudioSourceComp;
	}

	public void Stop()
	{
        if (m_AudioSourceComp != null) {
            m_AudioSourceComp.Stop();
        }
	}
}
