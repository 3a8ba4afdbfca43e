/*
 * A serializable holder for audio mute flags and volume levels. On a new instance the volumes
 * start at 1 and PanDistance starts at 50.
 */
using System;

/// <summary>
/// This class will store information for AudioManager.
/// </summary>
[Serializable]
public class AudioManagerSettings
{
    public bool IsAllMuted;
    public bool IsMusicMuted;
    public bool IsSoundEffectsMuted;
    public float MasterVolume = 1f;
    public float OverlayVolumeModifier = 1f;
    public float MusicVolume = 1f;
    public float SoundEffectsVolume = 1f;
    public float PanDistance = 50f;
}
