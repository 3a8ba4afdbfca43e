/*
 * Electric area effect. Reset starts the base damage timer, plays particles and a looping sound,
 * and schedules the particles to stop so they finish by the end of the effect. Enemies that enter
 * are added once and notified, and enemies that leave are taken off the tick list. Disabling calls
 * Free, which cancels the timers and fades the sound out over one second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class ElectricField : BaseFieldEffect, IEffect
{
    private static ArrowInfo s_effect;

    /// <summary>
    /// Looked up on first use and then shared by all electric fields.
    /// </summary>
    private static ArrowInfo cachedEffect { get { return s_effect ?? (s_effect = Arrows.GetCachedInfo(ArrowType.Electric)); } }

    protected override ArrowInfo Effect { get { return cachedEffect; } }
    protected override ArrowType Type { get { return ArrowType.Electric; } }
    public BaseEnemy.StatusEffect EffectType { get { return BaseEnemy.StatusEffect.Electric; } }

    ActionManagment.JobCancellationToken PSStopToken;

    public ParticleSystem PS;

    AudioSourceComp sound;

    public void StartEffect(BaseEnemy enemy)
    {
        // Only the first entry notifies the enemy, so repeated triggers do not restart its effect.
        if (!EnemiesUnderEffect.Contains(enemy))
        {
            EnemiesUnderEffect.Add(enemy);
            enemy.OnElectricEffectStart(false);
        }
    }

    public void ForceEnableEffect(BaseEnemy enemy)
    {
        // Notifies the enemy in forced mode without adding it to the damage list.
        enemy.OnElectricEffectStart(true);
    }

    public void StopEffect(BaseEnemy enemy)
    {
        EnemiesUnderEffect.Remove(enemy);
    }

    static Action<object> PSStopAction = (o) => { ((ElectricField)o).PS.Stop(); };

    public override void Reset()
    {
        base.Reset();
        PS.Play();
        // A 5 s effect with 2 s particles stops emission at 3 s, so the last particles fade out as
        // the field ends.
        PSStopToken = ActionManagment.ActionManager.CancelableAction(PSStopAction, this, Effect.EffectDuration - PS.duration);
        sound = AudioManagerGenerated.Assets_SoundSFX_ELECTRICITY_Fuzzy_Spikey_loop_mono_wav.Play();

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
}
