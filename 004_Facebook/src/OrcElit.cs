/*
 * Elite orc that reacts to hits by body part. A leg hit knocks it down for StunDuration with a
 * countdown bar, while chest and head hits play upper-body reactions layered over its running.
 * Hits on a downed orc play downed variants. Death picks a downed or standing animation, waits for
 * it to finish and hands over to decomposition; on reaching the tower, the last upper-body blend
 * is removed before attacking.
 */
using UnityEngine;
using System.Collections;

public sealed class OrcElit : BaseEnemy
{
    public Transform TimerTransform;
    /// <summary>
    /// Spawned on the first leg hit and reused afterwards through Show and Hide.
    /// </summary>
    private HPBarGUI timerGUI;
    public OrcAnimation AnimationController;


    internal float RestTimeDelta;
    internal bool IsSuffering = false;
    private IEnumerator WaitEnumerator;

    public Transform UpperBodyNode;
    public bool UseDefend = false;

    #region Chest
    private AnimationState lastState;
    private AnimationEntry lastEntry;

    #endregion
    #region Overridden properties

    public override bool IsKillableByNonTowerAbility { get { return false; } }
    #endregion

    #region Overridden methods

    #region Hitled
    public override void HitLeg()
    {
        // The grunt plays even when the orc is already down; only the knockdown is skipped.
        AudioManagerGenerated.Assets_SoundSFX_MONSTER_Grunt_Hurt_mono_wav.Play();
        if (IsSuffering)
            return;

        base.HitLeg();
        StopMovement();

        if (timerGUI == null)
        {
            timerGUI = HPBarGUI.Spawn(TimerTransform, Properties.StunDuration, Color.blue);

        }
        else
            timerGUI.Show();

        IsSuffering = true;

        AnimationController.LegEntry.PlayAnimation(true, false, true);
        // The fall plays first, with the down loop queued after it.
        AnimationController.LegLoopEntry.PlayAnimation(true, true, true);

        StopCurrentEnumerator();
        // The stun coroutine is kept in WaitEnumerator so StopAllEnumerators can stop it on death.
        StartCoroutine(WaitEnumerator = WaitForRiseEnumerator());
    }

    private IEnumerator WaitForRiseEnumerator()
    {
        RestTimeDelta = 0;
        while (RestTimeDelta < Properties.StunDuration)
        {
            // Counts frame time, so the stun lasts StunDuration seconds. The bar shows MaxHP minus
            // elapsed time, so MaxHP 4 after 2.5 seconds shows 1.5.
            RestTimeDelta += Time.deltaTime;
            timerGUI.CurrentHP = timerGUI.MaxHP - RestTimeDelta;
            yield return null;
        }

        // Only after the full stun does the orc rise and start moving again.
        IsSuffering = false;
        timerGUI.Hide();
        StartMove();
    }

    public override void StartMoveAnim(bool crossFade = true, bool queued = true)
    {
        base.StartMoveAnim();
        AnimationController.RunEntry.PlayAnimation(true, false, true);
    }

    public void OnAttackedWhileSuffering(TinyAnimationEntry entry)
    {
        // The hit reaction replaces the down loop, which is queued to resume afterwards.
        entry.PlayAnimation(true, false, true);
        AnimationController.LegLoopEntry.PlayAnimation(true, true, true);
    }


    #endregion

    #region Chest

    public override void HitChest()
    {
        base.HitChest();

        if (IsSuffering)
        {
            OnAttackedWhileSuffering(AnimationController.LegChestHitEntry);
            AudioManagerGenerated.Assets_SoundSFX_MONSTER_Grunt_Hurt_mono_wav.Play();
            return;
        }

        // Defend variants replace the hit reactions when UseDefend is set.
        lastEntry = UseDefend ? AnimationController.DefendChest : AnimationController.ChestHitEntry;
        lastState = lastEntry.CurrentAnimState;
        
        // Layer 1 plus a mixing transform on UpperBodyNode confines the reaction to the upper
        // body, so the run keeps playing underneath. lastEntry and lastState are kept so
        // OnReachedTower can undo this.
        lastState.layer = 1;

        lastState.AddMixingTransform(UpperBodyNode);

        AnimationController.cachedAnimation.Blend(lastEntry.CurrentAnimName);
    }

    IEnumerator ChestHitEnumerator()
    {
        StopMovement();

        AnimationController.ChestHitEntry.PlayAnimation(true, false, true);
        AnimationController.RunEntry.PlayAnimation(true, true, true);

        yield return new WaitForSeconds(AnimationController.ChestHitEntry.Length);

        ResetMovement();
    }

    #endregion

    #region Head
    public override void HitHead()
    {
        base.HitHead();

        if (IsSuffering)
        {
            AudioManagerGenerated.Assets_SoundSFX_MONSTER_Grunt_Hurt_mono_wav.Play();
            OnAttackedWhileSuffering(AnimationController.LegHeadHitEntry);
            return;
        }


        lastEntry = UseDefend ? AnimationController.DefendHead : AnimationController.HeadHitEntry;
        lastState = lastEntry.CurrentAnimState;

        lastState.layer = 1;

        lastState.AddMixingTransform(UpperBodyNode);

        AnimationController.cachedAnimation.Blend(lastEntry.CurrentAnimName);
    }

    IEnumerator HeadHitEnumerator()
    {
        StopMovement();

        AnimationController.HeadHitEntry.PlayAnimation(true, false, true);
        AnimationController.RunEntry.PlayAnimation(true, true, true);
        yield return new WaitForSeconds(AnimationController.HeadHitEntry.Length);

        ResetMovement();
    }

    #endregion

    #endregion

    public void StopAllEnumerators()
    {
        // Stops both the current base-class coroutine and the stun wait, so a dead orc cannot rise
        // through StartMove.
        StopCurrentEnumerator();
        if (WaitEnumerator != null)
            StopCoroutine(WaitEnumerator);
    }

    #region Die

    #region Head
    public override void DieHead()
    {
        base.DieHead();
        Die(AnimationController.HeadEntry);
    }
    #endregion

    #region Chest
    public override void DieChest()
    {
        base.DieChest();
        Die(AnimationController.ChestEntry);
    }
    #endregion

    public void Die(AnimationEntry deathAnim)
    {
        StopAllEnumerators();
       
        // A downed orc always uses the leg death, whatever animation was passed in.
        if (IsSuffering)
        {
            AnimationController.LegDeathEntry.PlayAnimation(true, false, true);
            StartCoroutine(BeginDecomposition(AnimationController.LegDeathEntry));
        }
        else
        {
            deathAnim.PlayAnimation(true, false, true);
            StartCoroutine(BeginDecomposition(deathAnim));
        }

        AudioManagerGenerated.Assets_SoundSFX_MONSTER_Hurt_mono_wav.Play();
    }

    public IEnumerator BeginDecomposition(AnimationEntry entry)
    {
        // This Die() call runs the override below, which also despawns the timer bar.
        Die();
        yield return StartCoroutine(entry.WaitForFinish());
        // Stops every remaining coroutine on this object before decomposition starts.
        StopAllCoroutines();
        
        if (DecompositionScript != null)
            DecompositionScript.StartDecomposition(entry.CurrentAnimName);
    }

    public override void Die(bool setLayer = true)
    {
      base.Die(setLayer);
      if (timerGUI != null)
          HPBarGUI.Despawn(timerGUI);
    }
    #endregion

    #region After reached Tower

    public override void OnReachedTower(bool playAnim = true)
    {
        base.OnReachedTower(playAnim);

        // Registers the orc with GameControl as an enemy at the tower.
        GameControl.Instance.AddTowerEnemy(this);

        if (lastEntry != null)
        {
            // Removes the upper-body mixing of the last hit reaction and stops that animation
            // before the attack.
            lastState.RemoveMixingTransform(UpperBodyNode);
            lastEntry.cachedAnimation.Stop(lastEntry.CurrentAnimName);

        }
        if (playAnim)
            AnimationController.AttackEntry.PlayAnimation(true, false, true);
    }
    #endregion

    #region On Explosion

    public override void ExplodeTower()
    {
        base.ExplodeTower();
        // After the base behaviour, this triggers GameControl.Explode with the orc's
        // TowerDestroyType.
        GameControl.Explode(TowerDestroyType);
    }

    public override void OnExplosion(Vector3 point, float explosionRadius = 500, bool force = false)
    {
        base.OnExplosion(point, explosionRadius, force);
    }

    protected override int DamageModificator(ArrowType arrowType)
    {
        // Fire and explosive arrows return 3; every other arrow type returns 1.
        return arrowType == ArrowType.Fire || arrowType == ArrowType.Explosive ? 3 : 1;
    }
    #endregion

    #region Sound Callbacks

    public override void OnFootStep()
    {
        AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_orc_orc_footstep_wav.Play(cachedTransform);
    }

    public override void OnHitTheGround()
    {
        AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_orc_orc_hit_the_ground_wav.Play();
    }

    public override void OnSlide()
    {
        base.OnSlide();
        // Sliding counts as reaching the tower and plays the attack animation by default.
        OnReachedTower();
    }

    #endregion

    #region Effect Methods

    protected override void OnEffectDamage(HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
       
        // hitType and arrowType are ignored here; when Damage returns true, the orc dies through
        // the head-death path.
        if (Damage(damage))
            DieHead();
    }
    #endregion
}
