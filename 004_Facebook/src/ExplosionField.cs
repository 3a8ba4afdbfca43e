/*
 * Pooled blast effect whose collider stays enabled for Delay seconds after each spawn. Every enemy
 * passed to StartEffect receives OnExplosion once per spawn.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionManagment;

public class ExplosionField : ParticleSystemPoolBehaviour,IEffect
{
    public Collider Col;
    public float Delay;
    private System.Action DisableColliderRef;
    private ActionManagment.JobCancellationToken DisableColliderToken;

    List<BaseEnemy> EnemiesUnderEffect = new List<BaseEnemy>();

    public int ID { get { return -1; } }
    public BaseEnemy.StatusEffect EffectType { get { return BaseEnemy.StatusEffect.Explosion; } }
    #region Overridden methods

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        DisableColliderRef = new System.Action(DisableCollider);
    }

    public override void Reset()
    {
        base.Reset();
        Col.enabled = true;
        AudioManagerGenerated.Assets_SoundSFX_EXPLOSION_Medium_Smooth_with_Faint_Echo_Rumble_stereo_wav.Play();
        // Clearing here lets enemies hit during an earlier use of this pooled object be hit again.
        EnemiesUnderEffect.Clear();

        // DisableColliderRef was created once in RalroRoAwake, so each reuse reschedules without
        // building a new delegate.
        DisableColliderToken = ActionManager.CancelableAction(DisableColliderRef, Delay, false);
    }
    #endregion

    #region Methods
    private void DisableCollider() { Col.enabled = false; }

    public void StartEffect(BaseEnemy enemy)
    {
        // An enemy that reaches StartEffect repeatedly is exploded only once.
        if(!EnemiesUnderEffect.Contains(enemy))
        {
            EnemiesUnderEffect.Add(enemy);
            enemy.OnExplosion(false);
        }
    }

    public override void Free()
    {
        base.Free();
        // Cancels the collider switch-off so it cannot reach the next use of the object.
        DisableColliderToken.Cancel();
    }

    public void StopEffect(BaseEnemy enemy)
    {
    }
    public void ForceEnableEffect(BaseEnemy enemy)
    {
    }
    #endregion
}
