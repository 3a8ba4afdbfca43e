/*
 * Runs a goblin that digs up at a fixed point on its path, alternates between watching and
 * throwing rocks, and jumps out to move on after a random countdown. Reset places it at its path
 * point, hides it and starts a GoblinHole. The hole's Callback calls EnableGoblin, which waits a
 * random look-out delay before AfterDelay shows the goblin and starts the countdown bar and the
 * watch/throw loop. When the countdown ends, PrepareJumpOut marks the goblin as a scout, and the
 * loop's next step calls JumpOut. While it is watching or throwing, any direct hit kills it at
 * once.
 */
using UnityEngine;

public sealed class GoblinMiner : GoblinBase
{
    private enum MinerBehaviourTypeEnum
    {
        AsScout,
        Watch,
        Throw
    }

    private const string RESOURCE_NAME_GOBLIN_HOLE = "GoblinHole";
    private const string RESOURCE_NAME_GOBLIN_MINER_ROCK = "GoblinMinerRock";

    private ActionManagment.JobCancellationToken PrepareJumpOutToken;
    private ActionManagment.JobCancellationToken CurrentActionToken;
    private ActionManagment.JobCancellationToken AfterDelayToken;
    private ActionManagment.JobCancellationToken ActivateHPBarToken;


    public Transform AttackTranform;
    public Transform TimerTransform;

    public float DelayBetweenAnimations = 0.2f;

    private HPBarGUI timerGUI;
    private MinerBehaviourTypeEnum BehaviourType;

    /// <summary>
    /// Countdown range taken from TimeLow and TimeHigh.
    /// </summary>
    private float StartDelay;
    private float EndDelay;

    public Vector2 LookOutDelay;

    public float ActivateHPDelay;
    private float currentDelay;

    private bool isDiggingAnimationEnded;

    private GoblinHole Hole;
    
	/// <summary>
	/// Replaces the base start of movement, which runs later through StartMoveAsScout; here only
	/// the countdown range is stored.
	/// </summary>
	public override void StartMoveOnReset ()
	{
        StartDelay = Properties.TimeLow;
        EndDelay = Properties.TimeHigh;
	}

    private static System.Action<object, float> UpdateTimerAction = (o, f) => { ((GoblinMiner)o).UpdateTimer(f); };

    private static System.Action<object> PrepareJumpOutAction = o => { ((GoblinMiner)o).PrepareJumpOut(); };
    private static System.Action<object> ThrowAction = o => { ((GoblinMiner)o).Throw(); };
    private static System.Action<object> WatchOutAction = o => { ((GoblinMiner)o).WatchOut(); };

    private static System.Action<object> AfterDelayAction = o => { ((GoblinMiner)o).AfterDelay(); };
    private static System.Action<object> ActivateHPBarAction = o => { ((GoblinMiner)o).ActivateHPBar(); };

    public override void Reset(int pathIndex, int enemyID, bool activate = true)
    {
        base.Reset(pathIndex, enemyID, activate);

        AnimationController.WatchOut.Sample();

        // The path position comes from GoblinMinerPoints for this path and is interpolated over
        // the terrain.
        TimeDelta = GameControl.CurrentPathways.GoblinMinerPoints[pathIndex];
        cachedTransform.position = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[this.PathIndex], TimeDelta);

        // The goblin stays hidden until AfterDelay, while the hole plays the dig effect.
        cachedGameObject.SetActive(false);

        Hole = PoolManagement.ObjectPool.Instantiate<GoblinHole>(RESOURCE_NAME_GOBLIN_HOLE, cachedTransform.position);
        Hole.StartEffect(this);

        isDiggingAnimationEnded = false;
    }

    public void EnableGoblin()
    {
        // LookOutDelay holds the minimum in x and the maximum in y, so (1, 3) waits 1 to 3
        // seconds.
        currentDelay = Random.Range(LookOutDelay.x, LookOutDelay.y);
        
        AfterDelayToken = ActionManagment.ActionManager.CancelableAction(AfterDelayAction, this, currentDelay);
    }

    public void AfterDelay()
    {
        currentDelay = Random.Range(StartDelay, EndDelay);
        
        // The bar appears ActivateHPDelay after the goblin shows. Until then, UpdateTimer has no
        // bar to update.
        ActivateHPBarToken = ActionManagment.ActionManager.CancelableAction(ActivateHPBarAction, this, ActivateHPDelay);

        // UpdateTimer runs on each step for currentDelay seconds, then PrepareJumpOut runs.
        PrepareJumpOutToken = ActionManagment.ActionManager.
            CancelableAction(UpdateTimerAction, PrepareJumpOutAction, this, currentDelay);

		cachedGameObject.SetActive(true);
		isDiggingAnimationEnded = true;
		
	    if (this.EffectCollider != null)
	    {
		    EffectCheckToken = ActionManagment.ActionManager.OnUpdate(BaseEnemy.EffectCheckAction, this);
	    }

        // Watch must be set first. AsScout is the enum's first, default value, and WatchOut would
        // otherwise call JumpOut straight away.
        BehaviourType = MinerBehaviourTypeEnum.Watch;
        WatchOut();
    }

    public override bool DieBallista (Ballista ballista)
    {
        // A goblin killed while still underground is made active before the base death runs, and
        // its hole starts to fade.
        if (!isDiggingAnimationEnded)
        {
            cachedGameObject.SetActive(true);
            Hole.StartDespawn();
        }

        return base.DieBallista (ballista);
    }

    public override bool KillByLightning ()
    {
        if (!isDiggingAnimationEnded)
        {
            cachedGameObject.SetActive(true);
            Hole.StartDespawn();
        }

        return base.KillByLightning ();
    }

    public void ActivateHPBar()
    {
        timerGUI = HPBarGUI.Spawn(TimerTransform, currentDelay, Color.blue);
    }
    
    private void UpdateTimer(float f)
    {
        if (timerGUI != null)
        {
            // The bar counts down from currentDelay, so with currentDelay 4 and f 0.25 it shows 3.
            timerGUI.CurrentHP = currentDelay * (1 - f);
        }
    }

    public void PrepareJumpOut()
    {
        // Does not interrupt the current animation. The next WatchOut or Throw callback sees
        // AsScout and calls JumpOut.
        this.BehaviourType = MinerBehaviourTypeEnum.AsScout;
        HideTimer();
    }

    public void Throw()
    {
        if (BehaviourType == MinerBehaviourTypeEnum.AsScout)
        {
            JumpOut();
        }
        else
        {
            BehaviourType = MinerBehaviourTypeEnum.Throw;
            AnimationController.Throw.PlayAnimation(false, false, true);

            // Throw and WatchOut schedule each other after their animation length plus
            // DelayBetweenAnimations, so a 1-second animation with the default 0.2 gives 1.2
            // seconds.
            CurrentActionToken = ActionManagment.ActionManager.CancelableAction(WatchOutAction, this, AnimationController.Throw.Length + this.DelayBetweenAnimations);
        }
    }

    public void WatchOut() 
    {
        if (BehaviourType == MinerBehaviourTypeEnum.AsScout)
        {
            JumpOut();
        }
        else
        {
            BehaviourType = MinerBehaviourTypeEnum.Watch;
            AnimationController.WatchOut.PlayAnimation(false, false, true);

            CurrentActionToken = ActionManagment.ActionManager.CancelableAction(ThrowAction, this, AnimationController.WatchOut.Length + DelayBetweenAnimations);
        }
    }

    public void OnThrowRock()
    {
        GoblinMinerRock entity = PoolManagement.ObjectPool.Spawn<GoblinMinerRock>(RESOURCE_NAME_GOBLIN_MINER_ROCK, cachedTransform.position);
        entity.Shoot();
        // Stores the miner's path index in GameControl.OverridePath; the rock resets it to -1 when
        // it is destroyed.
        entity.Reset(PathIndex);
    }

    public void JumpOut()
    {
        AnimationController.JumpOut.PlayAnimation(false, false, true);
        
        HideTimer();
    }

    public override void Die (bool setLayer = true)
    {
        base.Die(setLayer);

        HideTimer();

        // Cancels every pending callback, so no loop step, countdown or bar spawn fires after
        // death.
        CurrentActionToken.Cancel();
        PrepareJumpOutToken.Cancel();
        AfterDelayToken.Cancel();
        ActivateHPBarToken.Cancel();
    }

    public void HideTimer()
    {
        HPBarGUI.Despawn(timerGUI);
    }

    public void StartMoveAsScout()
    {
        // Starts the movement that the StartMoveOnReset override held back.
        base.StartMoveOnReset();
    }

    public override void Idle()
    {
        base.Idle();
        OnDisable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CurrentActionToken.Cancel();
        PrepareJumpOutToken.Cancel();
        AfterDelayToken.Cancel();
        ActivateHPBarToken.Cancel();

		// StartDespawn fades the hole and then destroys it.
		if (Hole != null)
		{
		    Hole.StartDespawn();
		}
    }

    public override bool Hit (HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
	    if (hitType == HitTypeEnum.Effect)
	    {
		    // Effect hits always pass 100000 damage to base.Hit, whatever damage was given.
		    return base.Hit(hitType, arrowType, 100000);
		}

		// While watching or throwing, the goblin dies at once and returns true without calling
		// base.Hit. Normal damage applies only in the scout state.
		if (BehaviourType == MinerBehaviourTypeEnum.Throw)
        {
            DieThrow();
            return true;
        }
        else if (BehaviourType == MinerBehaviourTypeEnum.Watch)
        {
            DieWatch();
            return true;
        }

        return base.Hit(hitType, arrowType, damage);
    }

	public override void OnFireEffect ()
	{
         // Fire is applied as an electric-typed effect hit with 100000 damage.
         base.Hit(HitTypeEnum.Effect, ArrowType.Electric, 100000);
	}
    public void DieWatch()
    {
        // Cancels the watch/throw loop and the current enumerator before the death animation, so
        // no further loop step plays.
        CurrentActionToken.Cancel();
        StopCurrentEnumerator();
        
        AnimationController.WatchOutDeath.PlayAnimation(true, false, true);
        StartCoroutine(BeginDecomposition(AnimationController.WatchOutDeath));

        AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
    }

    public void DieThrow()
    {
        CurrentActionToken.Cancel();
        StopCurrentEnumerator();
        
        AnimationController.ThrowDeath.PlayAnimation(true, false, true);
        StartCoroutine(BeginDecomposition(AnimationController.ThrowDeath));

        AudioManagerGenerated.Assets_SoundSFX_Goblin_voice_goblin_death_1_wav.Play();
    }
}
