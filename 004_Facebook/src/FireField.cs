/*
 * Fire area effect whose lifetime comes from SetPath. Reset plays every particle system, keeps the
 * collider off and fades the light in. SetPath sets the despawn timer and turns the collider on
 * after one second. At delay minus the longest particle duration it stops the particles, turns off
 * the collider and fades the light out. Free cancels all of these timers, and OnDisable calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class FireField : BaseFieldEffect, IEffect
{
    private static ArrowInfo s_effect;

    private static ArrowInfo cachedEffect { get { return s_effect ?? (s_effect = Arrows.GetCachedInfo(ArrowType.Fire)); } }

    public BaseEnemy.StatusEffect EffectType { get { return BaseEnemy.StatusEffect.Fire; } }

    protected override ArrowInfo Effect { get { return cachedEffect; } }
    protected override ArrowType Type { get { return ArrowType.Fire; } }

    public Collider Col;
    public ParticleSystem[] ParticleSystems;

    ActionManagment.JobCancellationToken SetIntensityOnToken;
    ActionManagment.JobCancellationToken SetIntensityOffToken;

    ActionManagment.JobCancellationToken EnableColliderToken, DisableColliderToken;

    public void SetPath(int index, float delay)
    {
        DespawnToken = ActionManagment.ActionManager.CancelableAction(DespawnAction, this, delay);

        EnableColliderToken = ActionManagment.ActionManager.CancelableAction(EnableColliderAction, this, 1f);
        // With delay 10 and particle durations 2 and 3, burning stops at 7 s, so the particles die
        // out before despawn. Max throws on an empty sequence, so ParticleSystems must not be
        // empty.
        DisableColliderToken = ActionManagment.ActionManager.CancelableAction(DisableColliderAction, this, delay - ParticleSystems.Max(p => p.duration));
    }

    public void StartEffect(BaseEnemy enemy)
    {
        if (!EnemiesUnderEffect.Contains(enemy))
        {
            EnemiesUnderEffect.Add(enemy);
            // Only the first entry sets the enemy on fire; repeats are ignored.
            enemy.OnFireEffect();
        }
    }

    static Action<object, float> SetIntensityOnAction = (o, f) => { ((FireField)o).SetIntensityOn(f); };
    static Action<object, float> SetIntensityOffAction = (o, f) => { ((FireField)o).SetIntensityOff(f); };

    static Action<object> EnableColliderAction = (o) => { ((FireField)o).Col.enabled = true; };
    static Action<object> DisableColliderAction = (o) => { ((FireField)o).DisableCollider(); };

    public override void Reset()
    {
        base.Reset();
        // The collider stays off until SetPath's one-second timer, so nothing is hit while the
        // fire is still starting.
        Col.enabled = false;

        for (int i = 0, len = ParticleSystems.Length; i < len; i++)
        {
            ParticleSystems[i].Play();
        }

        SetIntensityOnToken = ActionManagment.ActionManager.CancelableAction(SetIntensityOnAction, this, 1f);
    }

    public void DisableCollider()
    {
        for (int i = 0, len = ParticleSystems.Length; i < len; i++)
        {
            ParticleSystems[i].Stop();
        }

        Col.enabled = false;

        SetIntensityOffToken = ActionManagment.ActionManager.CancelableAction(SetIntensityOffAction, this, 1f);
    }

    /// <summary>
    /// Peak light intensity, shared by the fade-in and fade-out so the two meet at the same value.
    /// </summary>
    const float startIntensity = 6.5f;

    public Light FireLight;

    const float LightDelay = 1f;

    public void SetIntensityOn(float f)
    {
        // Lerp clamps f, so the light rises from 0 to 6.5 and no further.
        FireLight.intensity = Mathf.Lerp(0f, startIntensity, f);
    }

    public void SetIntensityOff(float f)
    {
        // f of 0.5 gives 3.25; f of 1 turns the light fully off.
        FireLight.intensity = Mathf.Lerp(startIntensity, 0f, f);
    }

    public override void Free()
    {
        base.Free();
        SetIntensityOnToken.Cancel();
        SetIntensityOffToken.Cancel();
        EnableColliderToken.Cancel();
        DisableColliderToken.Cancel();
    }

    public void OnDisable()
    {
        Free();
    }

    public void StopEffect(BaseEnemy enemy)
    {
        EnemiesUnderEffect.Remove(enemy);
    }

    /// <summary>
    /// Fire has no forced start, so this does nothing.
    /// </summary>
    public void ForceEnableEffect(BaseEnemy enemy)
    {

    }
}
