/*
 * Drives a shielded goblin caster that walks to a set point on its path, then stands still and
 * throws fireballs at the shooter on a random timer. A hit, explosion, ballista bolt, lightning
 * strike, freeze or electric effect first raises the shield if shield health remains. While the
 * shield is up, explosions, bolts, lightning and effect damage go to shield health. Once shield
 * health runs out, the mage disables its shield colliders, plays a watch-out animation and
 * teleports away, despawning without dying. Scheduled callbacks are held in cancellation tokens,
 * which OnDisable, Idle and Die cancel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class GoblinMage : GoblinBase
{
    private const string RESOURCE_NAME_GOBLIN_MAGE_TELEPORT = "GoblinMageTeleportEffect";
    private ActionManagment.JobCancellationToken StopJumpToken;
    private ActionManagment.JobCancellationToken DisappearToken;
    private ActionManagment.JobCancellationToken StartAttackToken;

    public Transform ShieldTransform;
    public Transform ShieldHPTransform;
    public Transform AttackTransform;

    public int SpecialArrowDamageMultiplicator;
    
    public float FirstAttackMinDelay = 1;
    public float FirstAttackMaxDelay = 2;
    public float AttackMinDelay = 3;
    public float AttackMaxDelay = 5;

    private HPBarGUI shieldHPGUI;
    private bool isShieldActive;
    private bool isShieldDead;
    /// <summary>
    /// Walking until timeDelta passes currentDelta, then Attacking. DefendEnumerator uses it to
    /// choose which loop follows the defend animation.
    /// </summary>
    private MageBehaviourStatesEnum BehaviourType;
    
    /// <summary>
    /// Path progress at which the mage stops walking, read for each path from GoblinMagePoints in
    /// Reset.
    /// </summary>
    private float currentDelta;

    public Collider[] ShieldColliders;

    /// <summary>
    /// True until the first StartAttack runs, so only the first wait uses the first-attack range.
    /// </summary>
    private bool FirstAttack;
    
    private GoblinMageShield goblinMageShield;

    private AudioSourceComp shieldLoop;
    
    private static System.Action<object> StopJumpAction = o => {((GoblinMage)o).StopJump();};

    private static System.Action<object> DisappearAction = o => { ((GoblinMage)o).Disappear(); };

    private static System.Action<object> StartAttackAction = o => { ((GoblinMage)o).StartAttack(); };

    private static System.Action<object> StartWalkAction = o => { ((GoblinMage)o).StartWalk(); };

    public override void EditorSetup()
    {
        base.EditorSetup();
        
        // Includes inactive children, so shield colliders that start disabled are still collected.
        var list = this.GetComponentsInChildren<Collider>(true).ToList();
        var shieldList = new List<Collider> ();
        foreach (var item in list)
        {            
            if(item.GetComponent<HitEvent>() != null)
            {
                if(item.GetComponent<HitEvent>().HitType == HitTypeEnum.Shield)
                {
                    shieldList.Add(item);
                }
            }
        }
        this.ShieldColliders = shieldList.ToArray();
    }
    
    public float AttackDelay
    {
        get
        {
            // With the defaults, the first attack waits 1 to 2 seconds and every later one 3 to 5.
            return FirstAttack ?
                Random.Range(FirstAttackMinDelay, FirstAttackMaxDelay) :
                Random.Range(AttackMinDelay, AttackMaxDelay);
        }
    }
    
	protected override int DamageModificator (ArrowType arrowType)
	{
        // Normal arrows deal base damage. Any other type multiplies it, so a multiplier of 3
        // triples it.
        return arrowType == ArrowType.Normal ? 1 : SpecialArrowDamageMultiplicator;
	}

    internal void OnShieldHit()
    {
        AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_shield_hit_wav.Play();
    }

    public override void Reset(int pathIndex, int enemyID, bool activate = true)
    {
        base.Reset(pathIndex, enemyID, activate);

        this.BehaviourType = MageBehaviourStatesEnum.Walking;
        currentDelta = GameControl.CurrentPathways.GoblinMagePoints[pathIndex];

        // Reset clears all shield state and restores the first-attack delay, so a pooled mage
        // starts again with its shield down.
        offscreenMovementHandled = true;
        isShieldActive = false;
        shieldHPGUI = null;
        shieldLoop = null;
        isShieldDead = false;
        FirstAttack = true;
    }
    
    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        // Leaving the walking state cancels the per-frame update, so the mage holds its position
        // from then on.
        if (timeDelta > currentDelta && BehaviourType == MageBehaviourStatesEnum.Walking)
        {
            OnUpdateToken.Cancel();
            StartIdle();
        }
    }

    private void StartIdle()
    {
        BehaviourType = MageBehaviourStatesEnum.Attacking;
        AnimationController.IdleEntry.PlayAnimation(true, false, true);

        // FirstAttack is still true here, so this first delay is drawn from the first-attack
        // range.
        StartAttackToken = ActionManagment.ActionManager.CancelableAction(StartAttackAction, this, AttackDelay);
    }

    private void StartAttack()
    {
        // Once the mage is dead or its shield is broken, no new callback is scheduled and the
        // attack chain ends.
        if (!IsAlive || isShieldDead)
        {
            return;
        }

        // Cleared before the next delay is read, so every later wait uses the regular range.
        FirstAttack = false;
        AnimationController.Attack.PlayAnimation(true, false, true);
        // Idle is queued behind the attack, so the mage returns to idle once the attack animation
        // ends.
        AnimationController.IdleEntry.PlayAnimation(true, true, true);

        StartAttackToken = ActionManagment.ActionManager.CancelableAction(StartAttackAction, this, AttackDelay);
    }

    public override void OnAttack()
    {
        // Fires only while the shooter is alive, aimed at the shooter's target position at the
        // moment of the call.
        if (Shooter.Instance.IsAlive)
        {
            GoblinMageFireBall.Spawn(AttackTransform.position, Shooter.Instance.Target.position, cachedTransform.rotation);
        }
    }

    public override bool Hit(HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
        // Every hit raises the shield first, before base.Hit handles the damage.
        ActivateShield();

        return base.Hit(hitType, arrowType, damage);
    }

    protected override bool ValidArrowType(ArrowType arrowType)
    {
        return true;
    }
    
    private bool HasActiveShield
    {
        get
        {
            // Requires both remaining shield health and a raised shield. Before the first hit the
            // shield is down, even at full health.
            return m_shieldHealth > 0 && isShieldActive;
        }
    }
    
    public void ActivateShield()
    {
        // Runs once per shield, because later calls find isShieldActive set and do nothing.
        if (m_shieldHealth > 0 && !isShieldActive)
        {
            shieldHPGUI = HPBarGUI.Spawn(ShieldHPTransform, (float)Properties.ShieldHP, Color.blue);
            goblinMageShield = GoblinMageShield.SpawnShield(this);

            // For 0.5 seconds after a jump ends, CurrentAction is Jumping, so the shield comes up
            // without the defend animation or the movement stop.
            if (CurrentAction != ActionEnum.Jumping)
            {
                Defend();
            }

            isShieldActive = true;
            shieldLoop = AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_shield_loop_wav.Play(cachedTransform);
        }
    }

    private void StopJump()
    {
        CurrentAction = ActionEnum.None;
    }
    
    public override void OnJumpEnd()
    {
        base.OnJumpEnd();
        CurrentAction = ActionEnum.Jumping;
        
        // Keeps CurrentAction at Jumping for 0.5 seconds after landing, after which StopJump
        // resets it to None.
        StopJumpToken = ActionManagment.ActionManager.CancelableAction(StopJumpAction, this, 0.5f, true);
    }

    public override bool DieWhileJumping()
    {
        return false;
    }

    internal void Defend()
    {
        StopMovement();

        // DefendEnumerator keeps the mage still for the length of the defend animation, then
        // restores movement and clears CurrentAction.
        StartCurrentEnumerator("DefendEnumerator", DefendEnumerator());
    }

    private IEnumerator DefendEnumerator()
    {
        CurrentAction = ActionEnum.Suffering;

        AnimationController.Defend.PlayAnimation(true, false, true);
        if (this.BehaviourType == MageBehaviourStatesEnum.Walking)
        {
            AnimationController.ShieldWalkEntry.PlayAnimation(true, true, true);
        }
        else
        {
            AnimationController.IdleEntry.PlayAnimation(true, true, true);
        }

        yield return new WaitForSeconds(AnimationController.Defend.Length);

        ResetMovement();

        CurrentAction = ActionEnum.None;
    }
    
    protected override void UpdateShieldUI()
    {
        base.UpdateShieldUI();
        
        if (shieldHPGUI != null)
        {
            // Keeps the shield bar in step with m_shieldHealth after each change.
            shieldHPGUI.CurrentHP = this.m_shieldHealth;
        }
    }

	public override void OnExplosion (Vector3 point, float explosionRadius = 500, bool force = false)
	{
        ActivateShield();

        if (HasActiveShield)
        {
            // The shield takes ShieldDMG times the multiplier, so a ShieldDMG of 10 with a
            // multiplier of 3 removes 30. A true result breaks the shield; otherwise only a hit
            // reaction plays.
            if (ShieldDamage(Properties.ShieldDMG * SpecialArrowDamageMultiplicator))
            {
                DieShield();
            }
            else
            {
                HitShield();
            }
        }
        else
        {
            base.OnExplosion(point, explosionRadius, force);
	    }
	}

    public override void OnElectricEffectStart(bool force)
    {
        // Electric and frozen effects only raise the shield; the base effect is never applied.
        ActivateShield();
    }

    public override void OnFrozenEffectStart()
    {
        ActivateShield();
    }

    public override void DieShield(bool dontPlayAnim = false)
    {
        // The guard makes DieShield run once, since several damage paths can break the shield.
        if (isShieldDead)
        {
            return;
        }

        isShieldDead = true;

        if (shieldHPGUI != null)
        {
            HPBarGUI.Despawn(shieldHPGUI);
        }

        goblinMageShield.Hide();

        if (shieldLoop != null)
        {
            shieldLoop.Stop();
        }
        // Disabling the shield colliders stops further hits from registering on the shield.
        foreach (var item in ShieldColliders)
        {
            item.enabled = false;
        }

        Teleport();
    }

    private void StartWalk()
    {
        AnimationController.ShieldWalkEntry.PlayAnimation(false, false, true);

        // The old update subscription is cancelled before a new one is added, so only one
        // per-frame update runs.
        OnUpdateToken.Cancel();
        OnUpdateToken = ActionManagment.ActionManager.OnUpdate(BaseEnemy.OnUpdateAction, this);
    }

    protected override void ForceRun()
    {
        AnimationController.ShieldWalkEntry.PlayAnimation(false, false, true);
    }

    public override void Idle()
    {
        base.Idle();
        // Idle also cancels the pending attack and disappear callbacks through OnDisable.
        OnDisable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        
        StartAttackToken.Cancel();
        DisappearToken.Cancel();
    }

    private void Teleport()
    {
        speed = 0;
        AnimationController.WatchOut.PlayAnimation(false, false, true);
        // Disappear runs once the watch-out animation has played through.
        DisappearToken = ActionManagment.ActionManager.CancelableAction(DisappearAction, this, AnimationController.WatchOut.Length);
    }

    private void Disappear()
    {
        // The mage is finished and despawned without a death, and the teleport effect appears
        // where it stood.
        OnFinished(false);
        this.Despawn(false);

        PoolManagement.ObjectPool.Spawn(RESOURCE_NAME_GOBLIN_MAGE_TELEPORT, cachedTransform.position);
        // DieShield has already hidden the shield, so Hide's IsActive check makes this call do
        // nothing.
        goblinMageShield.Hide();
    }

    public override bool DieBallista(Ballista ballista)
    {
        ActivateShield();

        if (HasActiveShield)
        {
            if (ShieldDamage(Properties.ShieldDMG * SpecialArrowDamageMultiplicator))
            {
                DieShield();
            }
            else
            {
                HitShield();
            }

            // The shield consumes the bolt and shows the shield impact effect at the bolt's
            // position.
            ballista.Despawn(false);

            HitEffect.InstantiateShield(ballista.cachedTransform.position);

            // Clearing MarkAsDead and returning false keeps the mage alive after the bolt.
            MarkAsDead = false;
            return false;
        }
        else
        {
            return base.DieBallista(ballista);
        }
    }

    public override void Die (bool setLayer = true)
    {
        base.Die(setLayer);

	    // Cancels the pending Disappear, so a mage killed during its watch-out animation is not
	    // also despawned by it.
	    DisappearToken.Cancel();
	}

    public override bool KillByLightning()
    {
        ActivateShield();

        if (HasActiveShield)
        {
            if (ShieldDamage(Properties.ShieldDMG * SpecialArrowDamageMultiplicator))
            {
                DieShield();
            }
            else
            {
                HitShield();
            }
            // As with the ballista, the shield absorbs the strike and the mage survives.
            MarkAsDead = false;
            return false;
        }
        else
        {
            return base.KillByLightning();
        }
    }

    public override void OnFireEffect()
    {
        //there's no fire effect for GoblinMage
    }
    
    protected override void OnEffectDamage(HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
        ActivateShield();

        if (HasActiveShield)
        {
            // Effect damage reaches the shield at its raw amount, without the multiplier. Without
            // a shield, lethal damage kills through DieHead.
            if (ShieldDamage(damage))
            {
                DieShield();
            }
            else
            {
                HitShield();
            }
        }
        else if (Damage(damage))
        {
            DieHead();
        }
    }
    
    private enum MageBehaviourStatesEnum
    {
        Walking,
        Attacking,
        Running
    }
}
