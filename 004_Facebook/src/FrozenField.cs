/*
 * Frozen area effect that stores itself in TutorialInstance on each Reset, so the most recently
 * reset field can be reached statically. Reset turns on the collider, plays particles and an
 * impact sound, and schedules the particle stop. Stop ends the effect early by halting the
 * particles, the damage tick and the collider, while the despawn stays scheduled. Free cancels the
 * timers and fades the sound out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class FrozenField : BaseFieldEffect, IEffect
{
    private static ArrowInfo s_effect;

    private static ArrowInfo cachedEffect { get { return s_effect ?? (s_effect = Arrows.GetCachedInfo(ArrowType.Frozen)); } }

    protected override ArrowInfo Effect { get { return cachedEffect; } }
    protected override ArrowType Type { get { return ArrowType.Frozen; } }

    public BaseEnemy.StatusEffect EffectType { get { return BaseEnemy.StatusEffect.Frozen; } }

    ActionManagment.JobCancellationToken PSStopToken;

    public static FrozenField TutorialInstance;

    public ParticleSystem PS;
    public Collider EffectCollider;

    AudioSourceComp sound;

    public void StartEffect(BaseEnemy enemy)
    {
        if (!EnemiesUnderEffect.Contains(enemy))
        {
            EnemiesUnderEffect.Add(enemy);
            enemy.OnFrozenEffectStart();

            // The freeze sound plays once for each newly added enemy.
            AudioManagerGenerated.Assets_SoundSFX_frozen_wav.Play();
        }
    }

    static Action<object> PSStopAction = (o) => { ((FrozenField)o).PS.Stop(); };

    public override void Reset()
    {
        base.Reset();
        EffectCollider.enabled = true;
        TutorialInstance = this;
        PS.Play();
        // Like the electric field, emission stops at the effect duration minus the particle
        // length.
        PSStopToken = ActionManagment.ActionManager.CancelableAction(PSStopAction, this, Effect.EffectDuration - PS.duration, false);
        this.sound = AudioManagerGenerated.Assets_SoundSFX_frozen_impact_wav.Play();
    }

    public void Stop()
    {
        PS.Stop();

        PeriodicEffectToken.Cancel();

        // With isActive false, PeriodicEffect returns at once even if a tick still runs after
        // this.
        isActive = false;

        EffectCollider.enabled = false;
    }

    public override void Free()
    {
        base.Free();
        PSStopToken.Cancel();

        if (sound != null)
            sound.Stop(1f);
    }

    public void OnDisable()
    {
        Free();
    }

    public void StopEffect(BaseEnemy enemy)
    {
        EnemiesUnderEffect.Remove(enemy);
    }

    public void ForceEnableEffect(BaseEnemy enemy)
    {

    }
}
