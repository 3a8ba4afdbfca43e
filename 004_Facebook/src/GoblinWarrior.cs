/*
 * Goblin variant that plays a metal armor sound at each footstep, after the base footstep
 * handling.
 */
using UnityEngine;

public sealed class GoblinWarrior : GoblinBase
{
    public override void OnFootStep()
    {
        base.OnFootStep();

        AudioManagerGenerated.Assets_SoundSFX_walk_SWORD_Hit_Metal_Armor_RR2_mono_wav.Play(transform);
    }
}
