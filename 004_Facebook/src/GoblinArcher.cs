/*
 * Goblin that shoots arrows. Its timer grows every update, and an attack starts once the timer
 * passes AttackInterval while the goblin is alive, idle, in normal status and at a TimeDelta
 * strictly between 0.4 and 0.95.
 */
using UnityEngine;

public sealed class GoblinArcher : GoblinBase
{
    #region Vars

    public float AttackTimer;
    public float AttackInterval;
    #endregion

    #region Overridden methods
    public override void Reset(int pathIndex, int enemyID, bool activate = true)
    {
        base.Reset(pathIndex, enemyID, activate);
        ShieldHealth = 10;
    }

    public override void OnFireEffect()
    {
        base.OnFireEffect();
        // Fire removes the 10-point shield that Reset gave.
        ShieldHealth = 0;
    }

    public override void OnAttack()
    {
        GoblinArcherArrow.Spawn(transform.position);
    }

    public void StartAttack()
    {
        AttackTimer = 0;
        StopCurrentEnumerator();
        // The attack plays first and the run animation is queued to resume after it. Zeroing
        // AttackTimer enforces the interval before the next shot.
        AnimationController.Attack.PlayAnimation(true, false, true);       AnimationController.RunEntry.PlayAnimation(true, true, true);
    }

    bool CanShoot { get { return IsAlive && TimeDelta > 0.4f && TimeDelta < 0.95f && AttackTimer > AttackInterval && CurrentAction == ActionEnum.None && Status == StatusEffect.Normal; } }
    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        AttackTimer += deltaTime;
        if (CanShoot)
            StartAttack();
    }
    #endregion
}
