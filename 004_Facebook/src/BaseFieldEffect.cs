/*
 * Base for pooled area effects that damage the enemies inside them on a fixed timer. Reset clears
 * the enemy list, takes a new effect ID, schedules despawn after the effect's duration and starts
 * a repeating tick. Free cancels both timers. Subclasses supply the ArrowInfo and ArrowType and
 * fill EnemiesUnderEffect, which PeriodicEffect walks on each tick.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseFieldEffect : BaseBehaviourPoolable
{
    protected abstract ArrowInfo Effect { get; }
    protected abstract ArrowType Type { get; }
    protected ActionManagment.JobCancellationToken PeriodicEffectToken;

    protected List<BaseEnemy> EnemiesUnderEffect = new List<BaseEnemy>();

    protected bool isActive;

    protected int currentID;
    public int ID { get { return currentID; } }

    /// <summary>
    /// Static delegate that gets the instance as its argument, so scheduling the tick needs no
    /// closure per instance.
    /// </summary>
    protected static System.Action<object> PeriodicEffectAction = (o) => { ((BaseFieldEffect)o).PeriodicEffect(); };

    public override void Reset()
    {
        EnemiesUnderEffect.Clear();

        isActive = true;
        currentID = Common.GetNextEffectID;

        DespawnToken = ActionManagment.ActionManager.CancelableAction(DespawnAction, this, Effect.EffectDuration);
        // The tick interval is scaled by ParticleDamageModifier; a balance modifier of 50 gives 1
        // - 50*0.01*0.3 = 0.85, so a 1 s tick becomes 0.85 s.
        PeriodicEffectToken = ActionManagment.ActionManager.CancelableRepeatAction(PeriodicEffectAction, this, Effect.ParticleDamageTick * PlayBalancer.ParticleDamageModifier);
    }

    public override void Free()
    {
        DespawnToken.Cancel();
        PeriodicEffectToken.Cancel();
    }

    public void PeriodicEffect()
    {
        if (!isActive)
            return;

        for (int i = 0, len = EnemiesUnderEffect.Count; i < len; i++)
        {
            // Dead or destroyed enemies stay in the list and are skipped, not removed.
            if (EnemiesUnderEffect[i] == null || !EnemiesUnderEffect[i].IsAlive)
                continue;
            EnemiesUnderEffect[i].Hit(HitTypeEnum.Effect, Type, Effect.ParticleDamage);
        }
    }
}
