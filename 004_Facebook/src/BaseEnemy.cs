/*
 * Base component for an enemy that walks a terrain path toward the tower. Reset loads stats from
 * the enemy info table by id, registers the enemy with GameControl and the minimap, and subscribes
 * per-frame callbacks through ActionManager. OnUpdate then moves TimeDelta from 0 toward 1 along
 * the chosen path, and reaching 1 ends the run at the tower base. Hit sends each arrow impact, by
 * body location and current Status, into health or shield pools and then into virtual Die/Hit
 * hooks that subclasses fill in. EffectCheck polls overlapping effect zones each frame to build
 * the status flags, and Die leads to OnFinished, while Despawn deactivates the object so that
 * OnDisable cancels the subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ActionManagment;
using RalroRo.Extensions;

public class BaseEnemy : BaseBehaviour, IDespawn, IHit
{
	/// <summary>
	/// One static delegate is shared by every instance, and the enemy comes in as the object
	/// argument. The token returned when it is scheduled is kept so OnDisable can cancel it.
	/// </summary>
	private static Action<object,float> GetToFinalPositionAction = (o,f)=> ((BaseEnemy) o).GetToFinalPosition(f);
    private JobCancellationToken GetToFinalPositionToken;

    #region Frozen
    public const float SpeedModifier = .01f;
    public const float FrozenStart = 1f;
    public const float FrozenEnd = -1f;
    #endregion

    /// <summary>
    /// Die moves the whole hierarchy from EnemyLayer to DeadEnemyLayer, so later physics queries on
    /// the enemy layer no longer see the corpse.
    /// </summary>
    public const int EnemyLayer = 8;
    public const int DeadEnemyLayer = 0;

    /// <summary>
    /// Each value is a distinct bit, so EffectCheck can OR the types of several overlapping zones
    /// into one combined status.
    /// </summary>
    [Flags]
    public enum StatusEffect
    {
        Normal = 0,
        Electric = 1,
        Explosion = 1 << 1,
        Fire = 1 << 2,
        Tar = 1 << 3,
        Frozen = 1 << 4,
        Jumping = 1 << 5,
    }

    protected JobCancellationToken EffectCheckToken;

    public StatusEffect Status
    {
        get;
        protected set;
    }

    protected BaseEnemy.StatusEffect previousStatus;
    protected BaseEnemy.StatusEffect currentStatus;

    /// <summary>
    /// Both arrays have 5 slots, matching EffectCheckBuffer, so the overlap count used as an index
    /// never exceeds their length.
    /// </summary>
    IEffect[] previousEffects = new IEffect[5];

    int previousCount;

    IEffect[] currentEffects = new IEffect[5];

    int currentCount;


    /// <summary>
    /// Snapshot taken when the tower is reached; it is the starting point of the GetToFinalPosition
    /// blend.
    /// </summary>
    private Quaternion currentRotation ;
    private Vector3 currentPosition;

    public enum ActionEnum
    {
        None,
        Climbing,
        Jumping,
        Attacking,
        Suffering,
        Idleing,
    }
    
    public ActionEnum CurrentAction
    {
        get;
        protected set;
    }

    public SphereCollider HeadCollider, ChestCollider, LegRightCollider, LegLeftCollider;
    public SphereCollider EffectCollider;
    public Renderer GoblinRenderer, PhalanxRenderer;
    public GoblinShield HeadShield, ChestShield;
    public GoblinShield Shield;

    private bool isFrozenMaterial = false;

    /// <summary>
    /// The flag turns repeat calls into no-ops. PhalanxRenderer is optional and is only swapped
    /// when assigned.
    /// </summary>
    public void EnsureFrozenMaterial() {
        if (!isFrozenMaterial) {
            isFrozenMaterial = true;
            GoblinRenderer.material = Enemies.Instance.FrozenMaterial;
            if (PhalanxRenderer != null) {
                PhalanxRenderer.material = Enemies.Instance.FrozenPhalanxMaterial;
            }
        }
    }

    public void EnableAllColliders() {
        if (HeadCollider != null) {
            HeadCollider.enabled = true;
        }

        if (ChestCollider != null) {
            ChestCollider.enabled = true;
        }

        if (LegRightCollider != null) {
            LegRightCollider.enabled = true;
        }

        if (LegLeftCollider != null) {
            LegLeftCollider.enabled = true;
        }
    }

    /// <summary>
    /// Any other hit type (shields, Effect) returns null. ColliderRadius and ColliderModifier
    /// dereference the result, so they must only get one of the four body types.
    /// </summary>
    public SphereCollider GetCollider(HitTypeEnum type)
    {
        switch (type)
        {
            case HitTypeEnum.Head: return HeadCollider;
            case HitTypeEnum.Chest: return ChestCollider;
            case HitTypeEnum.LegLeft: return LegLeftCollider;
            case HitTypeEnum.LegRight: return LegRightCollider;
        }

        return null;
    }

    public float ColliderRadius(HitTypeEnum type) {
        return GetCollider(type).radius;
    }

    /// <summary>
    /// Gives the offset of the collider's world-space centre from the enemy root. For example, a
    /// centre at (3,2,0) and a root at (3,0,0) yield (0,2,0).
    /// </summary>
    public Vector3 ColliderModifier(HitTypeEnum type)
    {
		SphereCollider collider = GetCollider(type);
		return collider.bounds.center-cachedTransform.position;

    }

    #region Health
    protected int m_health;
    /// <summary>
    /// The setter refreshes the HP bar. CopyPropertiesFromScriptableObject writes m_health
    /// directly, so loading stats does not touch the bar.
    /// </summary>
    public int Health
    {
        get 
        {
            return m_health;
        }

        set
        {
            m_health = value;
            UpdateUI();
        }
    }

    protected int m_shieldHealth;
    /// <summary>
    /// The setter calls the UpdateShieldUI hook, which is empty here. The head and chest shield
    /// setters below do no UI work.
    /// </summary>
    public int ShieldHealth
    {
        get 
        {
            return m_shieldHealth;
        }

        set
        {
            m_shieldHealth = value;
            UpdateShieldUI();
        }
    }

    protected virtual void UpdateShieldUI() {
    }

    protected int m_headShieldHealth;
    public int HeadShieldHealth {
        get {
            return m_headShieldHealth;
        }
        set {
            m_headShieldHealth = value;
        }
    }

    protected int m_chestShieldHealth;
    public int ChestShieldHealth {
        get {
            return m_chestShieldHealth;
        }
        set {
            m_chestShieldHealth = value;
        }
    }

    public Decomposition DecompositionScript;

    public Transform HPTransform;
    private HPBarGUI hpGUI;
    /// <summary>
    /// Subclasses return true to create the bar during Reset. Otherwise it is created lazily on the
    /// first HPGUI access.
    /// </summary>
    protected virtual bool InitHPBarAtStart {
        get {
            return false;
        }
    }

    private void InitHPBar() {
        // The bar is anchored to HPTransform and sized from Properties.HP, so Properties must
        // already be loaded.
        hpGUI = HPBarGUI.Spawn(HPTransform,Properties.HP);
    }

    protected HPBarGUI HPGUI
    {
        get
        {
            if (hpGUI == null)
            {
                InitHPBar();
            }

            return hpGUI;
        }
    }

    /// <summary>
    /// Only positive health is pushed to the bar, so a lethal hit leaves the last value shown until
    /// Die despawns the bar.
    /// </summary>
    public virtual void UpdateUI() {
        if (m_health > 0)
        {
            HPGUI.CurrentHP = m_health;
        }
    }

    public virtual BaseAnimation BaseAnimationController
    {
        get { return null; }
    }

    #endregion

    public float StatusBasedFlySpeed
    {
        get
        {
            // Only an exact Fire status flips the sign; a Fire bit combined with another flag
            // keeps the speed positive.
            return Properties.FlySpeed * (Status==StatusEffect.Fire ? -1 : 1);
        }
    }

    public float StatusBasedRunSpeed
    {
        get
        {
            return Properties.RunSpeed * (Status == StatusEffect.Fire ? -1 : 1);
        }
    }

    public bool IsAlive
    {
        get;
        protected set;
    }

    public TowerDestroyTypeEnum TowerDestroyType;


    public virtual bool IsKillableByNonTowerAbility
    {
        get
        {
            return true;
        }
    }

    protected EnemyNode MiniMapIcon;

    protected float moveSpeed;

    public float MoveSpeed
    {
        get
        {
            return moveSpeed;
        }

        // Every change makes GameControl recompute its worst path, so speed changes feed into that
        // ranking straight away.
        protected set 
        {
            moveSpeed = value;
            BaseSingleton<GameControl>.Instance.CalculateWorstPath();
        }
    }

    protected float m_speed;

    protected float speed
    {
        get { return m_speed; }
        // Stores the value scaled by the play-balancer modifier, but MoveSpeed gets the raw value
        // and only when its magnitude is above 0.5. For example, 4 with a modifier of 1.5 gives
        // m_speed 6 and MoveSpeed 4, while setting 0 leaves MoveSpeed at its previous value.
        set 
        {
            m_speed = value * pbMovementSpeedModifier;
            if (Mathf.Abs(value) > 0.5f)
            {
                MoveSpeed = value;
            }
        }
    }

    protected float timeDelta;
    public float TimeDelta
    {
        get
        {
            return timeDelta;
        }
        // Besides storing progress, the setter forwards it to the minimap icon when there is one.
        set
        {
            timeDelta = value;
            if (MiniMapIcon != null)
            {
                MiniMapIcon.UpdateProgress(timeDelta);
            }
        }
    }

    string CurrentActionName;
    Coroutine CurrentCoroutine;

    public EnemyInfo Properties;

    public int EnemyId 
    {
        get;
        private set ;
    }

    protected int m_pathIndex = -1;
    public int PathIndex
    {
        get 
        {
            // -1 is the "not set" sentinel; reading the path before Reset assigns one falls back
            // to path 2.
            if (m_pathIndex == -1)
            {
                m_pathIndex = 2;
            }
            return m_pathIndex;
        }
    }

    protected bool testMode = false;

    public bool MarkAsDead;

    public JobCancellationToken OnUpdateToken;


	/// <summary>
	/// One static buffer is shared by all enemies, so its contents are only meaningful inside a
	/// single EffectCheck call.
	/// </summary>
	public static Collider[] EffectCheckBuffer = new Collider[5];
	protected static Action<object> EffectCheckAction =  (o)=> ((BaseEnemy) o).EffectCheck();

    protected static Action<object,float> OnUpdateAction = (o,f) =>((BaseEnemy) o).OnUpdate(f);
    /// <summary>
    /// Steps run in order: identity and mode, stats, balancer values, HP bar, live state, minimap
    /// and GameControl registration, the effect polling (only with an EffectCollider), then
    /// movement. Passing activate=false puts the enemy in testMode, so it neither moves nor gives
    /// rewards.
    /// </summary>
    public virtual void Reset(int pathIndex, int enemyID, bool activate=true)
    {
        EnemyId = enemyID;
        m_pathIndex = pathIndex;
        testMode =  !activate;

		// This must come before InitHPBar and the minimap icon, which read Properties.HP and
		// Properties.Color.
		Properties = CopyPropertiesFromScriptableObject(enemyID);

		InitializePlayBalancerValues();

		if (InitHPBarAtStart)
        {
            InitHPBar();
        }

        IsAlive = true;
        TimeDelta = 0;
        Status = StatusEffect.Normal;

        MiniMapIcon = MiniMapGUI.GetEnemyIcon(pathIndex, Properties.Color);
        BaseSingleton<GameControl>.Instance.AddEnemy(this);

		if (EffectCollider != null)
			EffectCheckToken = ActionManager.OnUpdate(EffectCheckAction,this);
		
		StartMoveOnReset();
    }

	private void InitializePlayBalancerValues()
	{
		pbMovementSpeedModifier = PlayBalancer.EnemySpeedModifier;
	}

	public virtual void StartMoveOnReset()
	{
		// In testMode no update callback is registered, so the enemy stays wherever it was placed.
		if (!testMode)
		{
			OnUpdateToken = ActionManager.OnUpdate(OnUpdateAction, this, false);
			StartMove();
		}
	}

    /// <summary>
    /// A negative id returns null without touching the health fields. Otherwise the id must be a
    /// valid index into EnemyInfos, and all four pools plus the kill type are reset from that
    /// entry.
    /// </summary>
    public EnemyInfo CopyPropertiesFromScriptableObject(int enemyId) 
    {
        if (enemyId < 0)
            return null;

        var enemyInfo = Enemies.Instance.EnemyInfos[enemyId];
        m_health = enemyInfo.HP;
        m_headShieldHealth = enemyInfo.HeadShieldHP;
        m_chestShieldHealth = enemyInfo.ChestShieldHP;
        m_shieldHealth = enemyInfo.ShieldHP;
        killType = enemyInfo.KillType;

        return enemyInfo;
    }

    /// <summary>
    /// After the normal Reset, places the enemy at the given path fraction through SetPosition.
    /// </summary>
    public virtual void Reset(int pathIndex, int enemyID, float timeDelta)
    {
        testMode = true;
        Reset(pathIndex, enemyID);
        SetPosition(timeDelta);
    }

    public virtual void Idle()
    {
    }

    public virtual void StartMoveAnim(bool crossFade=true, bool queued = true)
    {
    }

    public virtual void StartMove()
    {
        StartMoveAnim();
        ResetMovement();
    }

    public void StopMovement()
    {
        // Goes through the speed setter. Because 0 is below the 0.5 threshold, MoveSpeed keeps its
        // last value.
        speed = 0;
    }

    public virtual void Bleed(Vector3 position)
    {
        BloodPool.Spawn(position);
    }
                
    /// <summary>
    /// Only the Normal and Electric statuses change speed; any other status leaves the current
    /// speed as it is. In Normal, a remaining shield means walking; otherwise, health strictly
    /// above half means running. For example, with HP 10, health 6 gives 0.6, so the enemy runs;
    /// health 5 gives 0.5, so it moves at injured speed.
    /// </summary>
    public virtual void ResetMovement()
	{
		switch (Status)
		{
			case StatusEffect.Normal:
				if (ShieldHealth > 0)
				{
					speed = Properties.WalkSpeed;
				}
				else if ((float)m_health / (float)Properties.HP > .5f)
				{
					speed = Properties.RunSpeed;
				}
				else
				{
						speed = Properties.InjuredSpeed;
				}
                break;
				case StatusEffect.Electric:
			        speed = Properties.ElectricSpeed;
				break;

		}
	}

    private ID4 killType ;

    public bool Hit(HitTypeEnum hitType, Arrow arrow, int damage) {
        // The arrow is recorded so it is despawned along with this enemy.
        AddSpawnedObject(arrow);
        return Hit(hitType, arrow.Type, damage);
    }

    /// <summary>
    /// Returns false at once when the enemy is dead or the arrow type is rejected. The result
    /// starts true. When jumping, it is whatever DieWhileJumping returns. It becomes false for
    /// every Frozen hit, and in the default branch for shield and Effect hits.
    /// </summary>
    public virtual bool Hit (HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
        if (!IsAlive || !ValidArrowType(arrowType)) {
            return false;
        }

        // The multiplier applies only to the per-location damage from Properties; Effect hits use
        // the raw damage argument.
        int dmgModifier = DamageModificator(arrowType);
         

        bool hasGoldShieldHit = true;

        if (CurrentAction == ActionEnum.Jumping)
        {
            hasGoldShieldHit = DieWhileJumping();
        }
        else
        {
            switch(Status)
            {
                case StatusEffect.Fire:
                    bool dead = false;
                    switch(hitType)
                    {
                        // While burning, only effect damage lowers health; any direct hit triggers
                        // the OnFireDeath hook instead.
                        case HitTypeEnum.Effect:
                            dead = Damage(damage);
                            break;
                        default:
                            OnFireDeath();
                            break;
                    }
                    break;
                case StatusEffect.Frozen:
                    bool dieFrozen = false;
                    hasGoldShieldHit = false;

                    switch(hitType)
                    {
                        case HitTypeEnum.Head:
                        // For example, HeadDMG 3 with a modifier of 2 takes 6 health.
                        dieFrozen = Damage(Properties.HeadDMG*dmgModifier); 
                        break;

                        case HitTypeEnum.Chest:
                        case HitTypeEnum.Shield:
                        case HitTypeEnum.ChestShield:
                        case HitTypeEnum.HeadShield:
                        dieFrozen = Damage(Properties.ChestDMG*dmgModifier);
                        break;

                        case HitTypeEnum.LegLeft:
                        case HitTypeEnum.LegRight:
                        dieFrozen = Damage(Properties.LegDMG*dmgModifier);
                        break;

                        case HitTypeEnum.Effect:
                        dieFrozen = Damage(damage);
                        break;

                    }
                    if (dieFrozen)
                    {
                        // A lethal hit on a frozen enemy explodes it from a point offset 0.1 on x,
                        // with radius 100 and force set.
                        OnExplosion(cachedTransform.position.AddX(0.1f),100f,true);
                    }
                    break;

                default:
                    switch(hitType)
                    {
                        case HitTypeEnum.Head:
                        if (Damage(Properties.HeadDMG*dmgModifier))
                        {
                            DieHead();
                        }
                        else
                        {   
                            HitHead();
                        }
                        break;

                        case HitTypeEnum.Chest:
                        if (Damage(Properties.ChestDMG*dmgModifier))
                        {
                            DieChest();
                        }
                        else
                        {
                            HitChest();
                        }
                        break;

                        case HitTypeEnum.LegLeft:
                        case HitTypeEnum.LegRight:
                        if (Damage(Properties.LegDMG*dmgModifier))
                        {
                            DieLeg();
                        }
                        else
                        {
                            HitLeg();
                        }
                        break;

                        case HitTypeEnum.Shield:
                        {
                            // Shield hits drain their own pools and never lower health.
                            if (ShieldDamage(Properties.ShieldDMG*dmgModifier))
                            {
                                DieShield();
                            }
                            else
                            {    
                                HitShield();
                            }
                            hasGoldShieldHit = false;
                            break;
                        }
                        case HitTypeEnum.ChestShield:
                        {
                            if (ChestShieldDamage(Properties.ChestShieldDMG*dmgModifier))
                            {
                                DieChestShield();
                            }
                            else
                            {    
                                HitChestShield();
                            }
                            hasGoldShieldHit = false;
                            break;
                        }
                        case HitTypeEnum.HeadShield:
                        {
                            if (HeadShieldDamage(Properties.HeadShieldDMG*dmgModifier))
                            {
                                DieHeadShield();
                            }
                            else
                            {    
                                HitHeadShield();
                            }
                            hasGoldShieldHit = false;
                            break;
                        }
                        case HitTypeEnum.Effect:
                        // In the default branch, Effect hits go to a hook that subclasses can
                        // override.
                        OnEffectDamage(hitType, arrowType, damage);
                        hasGoldShieldHit = false;
                        break;

                    }
                break;
            }
        }
        return hasGoldShieldHit;
    }



    /// <summary>
    /// Only Electric arrows do damage here. A lethal one spawns the lightning effect at the left
    /// leg collider, which must therefore be assigned, then plays the sound and runs Die followed
    /// by Despawn.
    /// </summary>
    protected virtual void OnEffectDamage(HitTypeEnum hitType, ArrowType arrowType, int damage)
    {
        if (arrowType == ArrowType.Electric)
        {
            bool die = Damage(damage);
            if (die)
            {
				BaseSingleton<GlobalPool>.Instance.LightningKill.Spawn(LegLeftCollider.transform.position);
				AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_ELECTRICITY_kill_electric_kill_wav.Play();
                Die();
                Despawn();
            }
        }
    }

    protected virtual int DamageModificator(ArrowType arrowType)
    {
        return 1;
    }

    protected virtual bool ValidArrowType(ArrowType arrowType)
    {
        return true;
    }

    protected virtual void OnFireDeath()
    {
    }

    /// <summary>
    /// Damage goes through the Health setter, so the HP bar updates. Health may go below zero, and
    /// the result is true at 0 or below.
    /// </summary>
    public virtual bool Damage(int dmg)
    {
        Health -= dmg;
        return (Health <= 0);
    }

    public virtual bool ShieldDamage(int dmg)
    {
        ShieldHealth -= dmg;
        return (ShieldHealth <= 0);
    }

    public virtual bool ChestShieldDamage(int dmg) {
        ChestShieldHealth -= dmg;
        return (ChestShieldHealth <= 0);
    }

    public virtual bool HeadShieldDamage(int dmg) {
        HeadShieldHealth -= dmg;
        return (HeadShieldHealth <= 0);
    }

    public virtual void DieShield(bool dontPlayAnim = false)
    {
    }

    public virtual void HitShield()
    {
    }

    public virtual void DieChestShield(bool dontPlayAnim = false)
    {
    }

    public virtual void HitChestShield()
    {
    }
    
    public virtual void DieHeadShield(bool dontPlayAnim = false)
    {
    }

    public virtual void HitHeadShield()
    {
    }

    public virtual void DieLeg()
    {
    }

    public virtual void HitLeg()
    {
    }

    public virtual void DieChest()
    {
    }

    public virtual void HitChest()
    {
    }

    public virtual void DieHead()
    {
    }

    public virtual void HitHead()
    {
    }

    /// <summary>
    /// Created on first use; it holds the arrows and ballistas stuck in this enemy.
    /// </summary>
    List<IDespawn> spawnedObjects;
    void AddSpawnedObject(IDespawn element) {
        if (spawnedObjects == null) {
            spawnedObjects = new List<IDespawn>();
        }

        spawnedObjects.Add(element);
    }

    /// <summary>
    /// The cast to MonoBehaviour makes Unity's overloaded comparison skip objects that were already
    /// destroyed. Each remaining object is despawned with safe=true, and the list is cleared for
    /// reuse after pooling.
    /// </summary>
    void ReleaseSpawnedObjects() {
        if (spawnedObjects == null) {
            return;
        }
        for (int i = 0; i < spawnedObjects.Count; i++) {
            if (spawnedObjects[i] != null && (MonoBehaviour)spawnedObjects[i] != null) {
                spawnedObjects[i].Despawn(true); 
                spawnedObjects[i] = null; 
            }
        }
        spawnedObjects.Clear();
    }


    protected bool hitByBallista = false;
    /// <summary>
    /// Always returns true. The flag makes OnBeforeDestroy remove this enemy from GameControl's
    /// tower enemy list.
    /// </summary>
    public virtual bool DieBallista(Ballista ballista)
    {
        hitByBallista = true;
        AddSpawnedObject(ballista);
        return true;
    }

    public virtual void Stun()
    {
    }

    /// <summary>
    /// Only one coroutine is tracked at a time, so starting a new one stops the previous one first.
    /// </summary>
    protected void StartCurrentEnumerator(string name, IEnumerator enumerator)
    {
        StopCurrentEnumerator();
        CurrentActionName = name;
        CurrentCoroutine = StartCoroutine(enumerator);
    }

    protected void StopCurrentEnumerator()
    {
        if (CurrentCoroutine != null && CurrentCoroutine!=null)
        {
            StopCoroutine(CurrentCoroutine);
            CurrentActionName = string.Empty;
            CurrentCoroutine = null;
        }
    }

    public virtual void Die(bool setLayer=true)
    {
        // The guard makes repeat calls no-ops, so reward and counters are applied once per life.
        if (!IsAlive)
            return;

        if (hpGUI != null) {
            HPBarGUI.Despawn(hpGUI);
            hpGUI = null;
        }

        IsAlive = false;

        if (setLayer)
            cachedGameObject.SetLayerRecursively(DeadEnemyLayer);

        // In testMode no reward is given and no kill is reported.
        if (!testMode)
        {
            OnReward();
        }
        
        OnFinished();
    }

    public void OnReward()
    {
        // Grants the reward, reports the kill and position to GameControl, and advances daily
        // missions by one for this kill type.
        Properties.Reward.Award(LevelRewardType.Normal,LevelRewardSourceType.Enemy);
        BaseSingleton<GameControl>.Instance.OnEnemyKilled(EnemyId, cachedTransform.position);

        DailyMissionManager.Consume(killType,1);
    }

    /// <summary>
    /// With towerReached set, the enemy stays in GameControl's list unless its status is Tar. The
    /// HP bar is released here as well, because OnUpdate calls this without going through Die.
    /// </summary>
    public virtual void OnFinished(bool towerReached=false)
    {
        if (!towerReached || Status == StatusEffect.Tar)
            BaseSingleton<GameControl>.Instance.RemoveEnemy(this);

        if (!testMode)
            BaseSingleton<GameControl>.Instance.EnemiesFinished++;

        MiniMapGUI.DisposeEnemyIcon(MiniMapIcon);
        BaseSingleton<GameControl>.Instance.CalculateWorstPath();
        if (hpGUI != null) {
            HPBarGUI.Despawn(hpGUI);
            hpGUI = null;
        }
        if (!testMode)
        {
            EnemiesGUI.Instance.EnemyCounter--;
        }
    }

    /// <summary>
    /// The safe argument is not used. Deactivating the object triggers Unity's OnDisable, which
    /// cancels the update subscriptions.
    /// </summary>
    public void Despawn(bool safe=false)
    {
        OnBeforeDestroy();
        cachedGameObject.SetActive(false);
    }

    public virtual void OnReachedTower(bool playAnim = true)
    {
    }
              
    public void SetPosition(float delta)
    {
        TimeDelta = delta;
        // The position is interpolated on the enemy's own path using the updated fraction.
        cachedTransform.position = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], TimeDelta);
    }


			/// <summary>
			/// Runs every frame. It saves the current set as previous, queries layer 15 around
			/// EffectCollider, and calls StartEffect for each effect found. Effects whose ID is no
			/// longer present get StopEffect, and at most one Electric or Frozen end is handled per
			/// frame, Electric first.
			/// </summary>
			private void EffectCheck()
			{
                previousCount = currentCount;

                // The whole array is copied; stale slots beyond the count are ignored because
                // every loop is bounded by the counts.
                Array.Copy(currentEffects, previousEffects, currentEffects.Length);
                previousStatus = currentStatus;

                currentStatus = StatusEffect.Normal;

                currentCount = Physics.OverlapSphereNonAlloc(EffectCollider.bounds.center, EffectCollider.radius, EffectCheckBuffer, 1 << 15);

                for (int i = 0; i < currentCount; i++)
                {
                    var effect = EffectCheckBuffer[i].GetComponent<IEffect>();
                    if (effect != null)
                    {
                        effect.StartEffect(this);
                        currentStatus |= effect.EffectType;

                        currentEffects[i] = effect;
                    }
                }

                for (int i = 0; i < previousCount; i++)
                {
                    bool found = false;
                    for (int j = 0; j < currentCount; j++)
                    {
                        // Effects are matched by ID, not by reference; at most 5 by 5 comparisons.
                        found |= previousEffects[i].ID == currentEffects[j].ID;
                    }

                    if (!found)
                    {
                        previousEffects[i].StopEffect(this);
                    }

                    
                }

                if (((int)previousStatus).HasFlag((int)BaseEnemy.StatusEffect.Electric) && !((int)currentStatus).HasFlag((int)BaseEnemy.StatusEffect.Electric))
                {
                    OnElectricEffectEnd();  
                    // When a status ends while other zones still overlap, the first one is
                    // re-applied so its state wins over the end hook's reset.
                    if (currentCount > 0)
                        currentEffects[0].ForceEnableEffect(this);                  
                }
                else if (((int)previousStatus).HasFlag((int)BaseEnemy.StatusEffect.Frozen) && !((int)currentStatus).HasFlag((int)BaseEnemy.StatusEffect.Frozen))
                {
                    OnFrozenEffectEnd();
                    if (currentCount > 0)
                        currentEffects[0].ForceEnableEffect(this);
                }
	
			}

        //For Now , electric will always die
        public virtual bool KillByLightning()
        {
            // Always kills and despawns, so the return value is always true.
            Die();
            Despawn();
            return true;
        }

		public void GetToFinalPosition(float delta)
		{
            // delta is the blend fraction fed by ActionManager. Rotation blends from the snapshot
            // taken at the tower toward identity.
            cachedTransform.rotation = Quaternion.Lerp(currentRotation, Quaternion.identity, delta);
            Vector3Extension.Lerp(ref currentPosition, ref GameControl.CurrentPathways.BasePoint, delta);
			cachedTransform.position = currentPosition;
		}

    public virtual void OnFootStep()
    {
		// The footstep sound is positioned at this enemy's transform.
		AudioManagerGenerated.Assets_SoundSFX_walk_FOOTSTEP_Run_Trainers_Compact_Gravel_RR1_mono_wav.Play(cachedTransform);
    }
    public virtual void OnHitTheGround()
    {

    }

    /// <summary>
    /// The base enemy cannot predict positions, so it returns false with null; subclasses that can
    /// sample future positions override this.
    /// </summary>
    public virtual bool PositionsSampledAtTimeDelta(float[] times, HitTypeEnum where, out Vector3[] positions)
    {
        positions = null;
        return false;
    }

    public virtual bool PositionSampledAtTimeDelta(float time, HitTypeEnum where, out Vector3 positions)
    {
        positions = Vector3.zero;
        return false;
    }

    public virtual void OnFrozenEffectStart()
    {
    }

    public virtual void OnFrozenEffectEnd()
    {
    }

    public virtual void OnJumpEnd()
    {
    }

    public virtual void OnJumpStart()
    {
    }



    public virtual void OnElectricEffectStart(bool force)
    {
    }

    public virtual void OnElectricEffectEnd()
    {
    }

    /// <summary>
    /// Shorthand that uses a point 1 unit along x from the enemy and a radius of 500.
    /// </summary>
    public void OnExplosion(bool force=false)
    {
        OnExplosion(cachedTransform.position.AddX(1),500, force);
    } 

    public virtual void OnExplosion(Vector3 point, float explosionRadius = 500, bool force = false)
    {
    }

    public virtual void OnFireEffect()
    { 
    }

    /// <summary>
    /// Overrides should call this base so attached projectiles are still released.
    /// </summary>
    protected virtual void OnBeforeDestroy()
    {
        ReleaseSpawnedObjects();
        if (hitByBallista)
        {
            BaseSingleton<GameControl>.Instance.RemoveTowerEnemy(this);
        }
    }

    public virtual void SampleTowerEntry1()
    { 
    }

    public virtual void SampleTowerEntry2()
    {

    }

    public virtual bool DieWhileJumping()
    {
        return false;
    }

    public virtual void OnDifferentEnding()
    {
    }

    /// <summary>
    /// Unity calls this when the object is deactivated, including through Despawn. All three
    /// subscriptions stop, so a pooled instance gets no callbacks until Reset subscribes again.
    /// </summary>
    public virtual void OnDisable() {
		GetToFinalPositionToken.Cancel();
		EffectCheckToken.Cancel();
        OnUpdateToken.Cancel();
        ReleaseSpawnedObjects();
    }

    public virtual void OnFree() {
        
    }

    /// <summary>
    /// Refreshed from PlayBalancer on each Reset and multiplied into every speed assignment.
    /// </summary>
    private float pbMovementSpeedModifier;


		#region Update
    /// <summary>
    /// Does nothing once the enemy is dead or the game is over. Otherwise it places the enemy at
    /// TimeDelta on its path, handles arrival, and advances the fraction.
    /// </summary>
    public virtual void OnUpdate(float deltaTime)
    {
        if (!IsAlive || GameControl.IsGameOver)
            return;

        // A burning enemy back at or before the path start is removed without Die, so no reward is
        // given.
        if (TimeDelta <= 0 && Status == StatusEffect.Fire)
        {
            IsAlive = false;
            OnFinished();
            Despawn();
            return;
        }

        cachedTransform.position = TerrainInfo.Interpolation(BaseSingleton<GameControl>.Instance.PathList[PathIndex], TimeDelta);
        // Reaching the end stops updates and snaps the enemy to the base point. The ending depends
        // on the active special ability: None plays the tower reach and a 0.5 glide to the base,
        // Tar slides.
        if (TimeDelta >= 1)
        {
            IsAlive = false;
            OnUpdateToken.Cancel();

            cachedTransform.position = GameControl.CurrentPathways.BasePoint;
            
            switch(BaseSingleton<GameControl>.Instance.CurrentSpecialAbility){
                case GameControl.SpecialAbilityEnum.None:
                    OnReachedTower();
                currentRotation = cachedTransform.rotation;
                currentPosition = cachedTransform.position;

                // The token is kept so OnDisable can cancel the glide if the enemy is disabled
                // mid-way.
                GetToFinalPositionToken = ActionManager.CancelableAction(GetToFinalPositionAction, this, 0.5f, true);
                break;

            case GameControl.SpecialAbilityEnum.Tar:
                OnSlide();
                break;
            }

            OnFinished(true);

            // Clamping keeps the minimap showing full progress rather than an overshoot.
            TimeDelta = 1;
            return;
        }

        // Progress per frame is deltaTime times 0.01 times speed. For example, speed 5 at 0.02
        // seconds per frame adds 0.001, so the path takes about 1000 frames.
        TimeDelta += deltaTime * SpeedModifier*speed;
    }
	#endregion

    public virtual void OnSlide() {
        
    }

    public virtual void OnTarDeath(int i)
    {
    }

    public virtual void OnTurnBlack()
    {
    }

    public virtual void ExplodeTower()
    {
    }

    public virtual void OnAttack()
    {
    }

}
