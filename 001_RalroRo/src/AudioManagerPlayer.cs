/*
 * Plays and stops the entries of Sounds on this object. Each source component that a play returns
 * is stored in SourceComponents at the same index as its sound, so Stop can find it later.
 * RalroRoAwake sizes that array to Sounds, so it has to run before Play or Stop. Stop hands the
 * stored component to the Stop extension, which ignores null, and fades it out only when
 * FadeDuration is positive.
 */
using UnityEngine;

public class AudioManagerPlayer : RalroRoBehaviour
{
    public bool PlayOnEnable;
    public float FadeDuration;
    public bool Play2D;
    public bool ForceOnce;

    public SoundEntry[] Sounds;
    public AudioSourceComp[] SourceComponents;

    public override void RalroRoAwake()
    {
        // create the array size
        SourceComponents = new AudioSourceComp[Sounds.Length];
    }

    public void Start()
    {
        if (this.PlayOnEnable)
            this.Play(0);
    }

    public void Play(int index)
    {
        var item = this.Sounds[index];
        if (!item.Enabled)
            return;
        var audioSourceComp = item.PlayWithFade(this.transform, this.FadeDuration);
        this.SourceComponents[index] = audioSourceComp;
        // Entries that use global settings keep their own looping and panning and skip the
        // overrides below.
        if (item.UseGlobalSettings)
            return;
        if (this.ForceOnce)
            audioSourceComp.loop = false;
        if (!this.Play2D)
            return;
        // A pan level of zero makes the source play as 2D, with no positional panning.
        audioSourceComp.panLevel = 0.0f;
    }

    public void Stop(int index)
    {
        if (!this.Sounds[index].Enabled)
            return;

        if (this.FadeDuration > 0.0)
            this.SourceComponents[index].Stop(this.FadeDuration);
        else
            this.SourceComponents[index].Stop();
    }
}
