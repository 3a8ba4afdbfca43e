/*
 * Stationary tutorial target built on the goblin enemy. It never runs or plays a move animation,
 * and it reports its current position for every trajectory sample. It counts hits instead of
 * reacting as a goblin would. The first hit and the hit that reaches HP each signal the tutorial,
 * and the hit before the last one re-enables the kill camera.
 */
using UnityEngine;
using PoolManagement;

public sealed class ScareCrow : GoblinBase
{
    private int hitCounter = 0;

    protected override bool ValidArrowType(ArrowType arrowType)
    {
        return true;
    }

    public override void Reset(int pathIndex, int enemyID, float timeDelta)
    {
        // These flags are set before the base reset, so the base reset already sees them.
        testMode = true;
        offscreenMovementHandled = true;

        base.Reset(pathIndex, enemyID, timeDelta);
    }

    public override bool Hit(HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
        return base.Hit(hitType, arrowType, damage);
    }

    private void OnScareCrowHit()
    {
        hitCounter++;

        AnimationController.cachedAnimation.Play("scarecrow_hit");

        // Example with HP 3: the second stun or body hit brings the counter to 2 and enables the
        // kill cam. A Die call that then brings it to 3 signals the tutorial and disables the
        // colliders.
        if (hitCounter == Properties.HP - 1)
        {
            BaseSingleton<GameControl>.Instance.DisableKillCam = false;
        }

        if (hitCounter == 1)
        {
            RalroRoSingleton<TutorialControl>.Instance.ConsumeSignal();
        }
    }

    public override void Stun()
    {
        OnScareCrowHit();
    }

    public override void HitChest()
    {
        OnScareCrowHit();
    }

    public override void HitHead()
    {
        OnScareCrowHit();
    }

    public override void Bleed(Vector3 position)
    {
        ObjectPool.Spawn("ScareCrowHitEffect", position);
    }

    public override void Die(bool setLayer = true)
    {
        hitCounter++;

        // The colliders are switched off once the count reaches HP, so no further arrows can hit
        // the scarecrow.
        if (hitCounter == (Properties.HP))
        {
            RalroRoSingleton<TutorialControl>.Instance.ConsumeSignal();
            DisableColliders();
        }

        base.Die(setLayer);
    }

    private void DisableColliders()
    {
        HeadCollider.enabled = false;
        ChestCollider.enabled = false;
        LegLeftCollider.enabled = false;
        LegRightCollider.enabled = false;
    }

    protected override void ForceRun()
    {

    }

    public override void StartMoveAnim(bool crossFade = true, bool queued = true)
    {

    }

    public override bool PositionsSampledAtTimeDelta(float[] times, HitTypeEnum where, out Vector3[] positions)
    {
        // Every sample is the current position, because the scarecrow does not move.
        positions = new Vector3[times.Length];

        for(int i = 0, n = times.Length; i < n; i++)
        {
            positions[i] = cachedTransform.position;
        }

        return true;
    }

    public override bool PositionSampledAtTimeDelta(float time, HitTypeEnum where, out Vector3 position)
    {
        position = cachedTransform.position;
        return true;
    }
}
