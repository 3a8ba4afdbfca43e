/*
 * A pooled projectile that follows a precomputed flight path, checks each frame for hits by
 * sweeping its collider edges, reacts to what it hits and can drive a slow-motion kill-cam
 * sequence. SpawnArrow takes an instance from the scene pool, fills its parameters and calls
 * Initialize, which sets up Physic and registers OnUpdate with ActionManager. OnUpdate samples
 * Physic.Points by normalized time and calls CalculateHit. A hit dispatches to a HitEvent, an
 * enemy projectile or a ground effect. Deactivate or DestroySelf cancel the update and hand over
 * to DisableKillCamera, which spins the main camera around the impact before KillCamEnd restores
 * it.
 */
using System;
using ActionManagment;
using PoolManagement;
using UnityEngine;

using SafeFrameManagment;

[CreatePool]
public sealed class Arrow : BaseArrow
{
    #region Parameters

    /// <summary>
    /// Converts degrees to radians where KillCamRotation feeds angles to Mathf.Cos and Mathf.Sin.
    /// </summary>
    private const float PiHalf = Mathf.Deg2Rad;
    private JobCancellationToken KillCamRotationToken;
    private JobCancellationToken UpdateToken;
    private JobCancellationToken killCamToken;
    public BoxCollider Col;
    internal Quaternion CurrentRotation;
    internal int PathIndex;
    internal float AdditionalY;
    private Vector3 Force;
    private ArrowType type;
    public ArrowType Type
    {
        get { return type; }
        // Setting the type also picks the layer mask CalculateHit uses, so armor-piercing arrows
        // test a different set of layers than every other type.
        set
        {
            type = value;
            HitLayers = type == ArrowType.ArmorPiercing ? -521016 : -512824;
        }
    }

    public float KillCameraY;
    public Camera KillCam;

    private Vector3 killCamOldPosition;
    private Quaternion killCamOldRotation;

    /// <summary>
    /// True only between DisableKillCamera starting the spin and KillCamEnd; ForceStopKillCam reads
    /// it to decide whether the spin job must be cancelled.
    /// </summary>
    private bool killCamSpinEnabled;
    /// <summary>
    /// Impact point captured when the spin starts; the camera orbits and looks at it.
    /// </summary>
    private Vector3 start;

    private float debugCurrent = 0;
    private float debugAngle;
    private float debugX;
    private float debugY;
    private float radius;

    public SpriteRenderer ArrowSpriteRenderer;

    private Vector3 previousPosition2;
    private Vector3 previousPosition;
    private Vector3 currentPosition;
    private Vector3 currentDirection;
    private float currentAngle;
    private bool canBreak;
    private float currentTime;
    private float currentTimeNormalized;
    public ArrowPhysic Physic;

    #endregion

    #region Action Methods

    /// <summary>
    /// Static delegates receive the arrow as an object argument, so scheduling a job needs no
    /// per-call closure.
    /// </summary>
    private static Action<object, float> KillCamRotationAction = (o, deltaTime) => ((Arrow)o).KillCamRotation(deltaTime);
    private static Action<object> KillCamEndAction = o => ((Arrow)o).KillCamEnd();
    private static Action<object, float> UpdateAction = (o, deltaTime) => ((Arrow)o).OnUpdate(deltaTime);
    /// <summary>
    /// Runs 0.1 after ActivateKillCamera: switches billboards to the kill camera and halves time
    /// scale.
    /// </summary>
    private static Action<object> KillCamDelayAction = o =>
    {
        var arrow = (Arrow)o;
        arrow.KillCam.gameObject.SetActive(true);
        BaseSingleton<BillboardManager>.Instance.SetCamera(arrow.KillCam);
        GameControl.SetTimeScale(0.5f);
    };

    #endregion

    #region Static Methods

    /// <summary>
    /// Type is set before Initialize because Initialize reports the type's shoot type to daily
    /// missions and the type also fixes HitLayers for CalculateHit; Force and AdditionalY must
    /// likewise be set first since Physic.Setup reads them.
    /// </summary>
    public static Arrow SpawnArrow(Vector3 position, Quaternion rotation, Color color, Vector3 force, float additionalY, ArrowType type, int pathIndex)
    {
        var arrowInstance = BaseSingleton<ScenePool>.Instance.Arrow.Spawn(position, rotation).Script;

        arrowInstance.CurrentRotation = rotation;
        arrowInstance.Type = type;
        arrowInstance.Trail.material.SetColor("_TintColor", color);
        arrowInstance.PathIndex = pathIndex;
        arrowInstance.Force = force;
        arrowInstance.AdditionalY = additionalY;
        arrowInstance.Initialize();

        return arrowInstance;
    }

    /// <summary>
    /// Freezes player turning and shooting, hides HP bars and the pause GUI, and saves the main
    /// camera pose so KillCamEnd can put it back.
    /// </summary>
    public void ActivateKillCamera()
    {
        BaseSingleton<GameControl>.Instance.KillCamArrow = this;
        BaseSingleton<GameControl>.Instance.CanTurn = false;
        GameCamera.RequestStartChange();
        HPBarGUI.HideAll();
        RalroRoSingleton<GamePauseGUI>.Instance.SetActive(false);
        BaseSingleton<ArrowSpawner>.Instance.DisableShoot(4);
        RalroRoSingleton<GameGUI>.Instance.SetKillCamGUIEnabled(true);
        killCamOldPosition = RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.position;
        killCamOldRotation = RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.rotation;
        // The camera switch is a cancelable delayed job so ForceStopKillCam and OnDisable can stop
        // it before it fires.
        killCamToken = ActionManager.CancelableAction(KillCamDelayAction, this, 0.1f);
    }

    /// <summary>
    /// Cancels every pending job so a pooled, disabled arrow gets no more update or camera
    /// callbacks.
    /// </summary>
    private void OnDisable()
    {
        UpdateToken.Cancel();
        killCamToken.Cancel();
        KillCamRotationToken.Cancel();
    }

    public void DisableKillCamera()
    {
        // Does nothing unless the kill cam was switched on, so arrows that never activated it pass
        // through Deactivate and DestroySelf without touching the camera.
        if (!KillCam.gameObject.activeSelf) return;
        Trail.enabled = false;
        KillCam.gameObject.SetActive(false);
        BaseSingleton<BillboardManager>.Instance.SetCamera(RalroRoSingleton<GameCamera>.Instance.Camera);
        GameControl.SetTimeScale(0.3f);
        start = cachedTransform.position;
        killCamSpinEnabled = true;
        // The spin job runs KillCamRotation for this duration and then KillCamEnd as its end
        // action.
        Int32 killCamSpinTime = 3;
        radius = 6;
        KillCamRotationToken = ActionManager.CancelableAction(KillCamRotationAction, KillCamEndAction, this, killCamSpinTime);
    }

    private void KillCamRotation(float deltaTime)
    {
        debugCurrent = deltaTime;
        // The job value is the interpolation factor; Mathf.Lerp clamps it to 0..1, so the angle
        // sweeps 180 degrees starting 90 degrees past the rotator's yaw. Example: factor 0.5 and
        // yaw 0 give 180 degrees, so with radius 6 the orbit point is start.x - 6 on x and start.z
        // on z.
        debugAngle = Mathf.Lerp(0, 180, debugCurrent) + 90 + RalroRoSingleton<CameraRotator>.Instance.cachedTransform.localRotation.eulerAngles.y;
        debugX = start.x + radius * Mathf.Cos(debugAngle * PiHalf);
        debugY = start.z + radius * Mathf.Sin(debugAngle * PiHalf);
        // The orbit point is placed at KillCameraY height and turned by the arrow's spawn rotation
        // before the camera is aimed back at the impact.
        RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.position = CurrentRotation * new Vector3(debugX, KillCameraY, debugY);
        RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.LookAt(start);
    }

    /// <summary>
    /// Undoes ActivateKillCamera: restores the saved camera pose, time, HP bars, pause GUI,
    /// shooting and turning, and ends the camera change after 0.1.
    /// </summary>
    public void KillCamEnd()
    {
        RalroRoSingleton<GameGUI>.Instance.SetKillCamGUIEnabled(false);
        RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.position = killCamOldPosition;
        RalroRoSingleton<CameraRotator>.Instance.MainCamera.transform.rotation = killCamOldRotation;
        GameControl.RestoreTime(-1f);
        HPBarGUI.ShowAll();
        RalroRoSingleton<GamePauseGUI>.Instance.SetActive(true);
        BaseSingleton<ArrowSpawner>.Instance.EnableShoot(4);
        BaseSingleton<GameControl>.Instance.CanTurn = true;
        ActionManager.InvokeAction(GameCamera.RequestStopChangeAction, 0.1f);
        killCamSpinEnabled = false;
    }

    /// <summary>
    /// Tears the kill cam down at any stage: cancels the pending switch, hides the kill camera,
    /// cancels the spin if it is running, then restores everything through KillCamEnd.
    /// </summary>
    public void ForceStopKillCam()
    {
        killCamToken.Cancel();
        Trail.enabled = false;
        KillCam.gameObject.SetActive(false);
        BaseSingleton<BillboardManager>.Instance.SetCamera(RalroRoSingleton<GameCamera>.Instance.Camera);
        if (killCamSpinEnabled) KillCamRotationToken.Cancel();
        KillCamEnd();
    }

    /// <summary>
    /// Lazily cached half-size of the collider box scaled by the transform's local scale, used as a
    /// corner offset for hit sweeps. Computed on first read and kept for the instance's life; Reset
    /// does not clear it.
    /// </summary>
    private Boolean m_ExtentBottomRightHasValue;
    private Vector3 m_ExtentBottomRight;
    public Vector3 ExtentBottomRight
    {
        get
        {
            if (m_ExtentBottomRightHasValue == false)
            {
                m_ExtentBottomRightHasValue = true;
                m_ExtentBottomRight = Col.size.Mul(cachedTransform.localScale) * 0.5f;
            }
            return m_ExtentBottomRight;
        }
    }

    Boolean m_ExtentTopRightHasValue;
    Vector3 m_ExtentTopRight;
    public Vector3 ExtentTopRight
    {
        get
        {
            if (m_ExtentTopRightHasValue == false)
            {
                m_ExtentTopRightHasValue = true;
                // Same half-size as ExtentBottomRight with Y mirrored, giving the opposite edge of
                // the box.
                m_ExtentTopRight = Col.size.Mul(cachedTransform.localScale).MulY(-1) * 0.5f;
            }
            return m_ExtentTopRight;
        }
    }

    Boolean m_colCenterHasValue;
    Vector3 m_colCenter;
    public Vector3 ColCenter
    {
        get
        {
            if (m_colCenterHasValue == false)
            {
                m_colCenterHasValue = true;
                // Collider center scaled by local scale, cached the same way as the extents.
                m_colCenter = Col.center.Mul(cachedTransform.localScale);
            }
            return m_colCenter;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The collider stays disabled; hits come from linecasts in CalculateHit, which only read Col's
    /// size and center.
    /// </summary>
    public override void Reset()
    {
        Col.enabled = false;
        InitializeBaseComponents();
    }

    /// <summary>
    /// Keeps the yaw of the spawn rotation and sets roll from the travel direction in the XY plane.
    /// Example: moving by (1, 1, 0) since last frame gives Atan2 of 45 degrees. On the first call
    /// both positions are equal, so Atan2(0, 0) yields 0.
    /// </summary>
    public void CalculateRotation()
    {
        currentDirection = (cachedTransform.position - previousPosition);
        currentAngle = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg;
        cachedTransform.rotation = Quaternion.Euler(new Vector3(0, CurrentRotation.eulerAngles.y, (Quaternion.AngleAxis(currentAngle, CurrentRotation * Vector3.forward)).eulerAngles.z));
    }

    public void Initialize()
    {
        DailyMissionManager.Consume(Arrows.GetCachedInfo(Type).ShootType, 1);
        // All position history starts at the spawn point, so the first sweeps begin there.
        currentPosition = cachedTransform.position;
        previousPosition = currentPosition;
        previousPosition2 = currentPosition;

        CalculateRotation();
        
        canBreak = false;
        currentTime = 0;

        // Physic is created once and reused on later spawns of the pooled instance.
        if (Physic == null) Physic = new ArrowPhysic();

        Physic.Setup(cachedTransform.position, AdditionalY, Force, CurrentRotation, ExtentBottomRight, ExtentTopRight, ColCenter);
        
        // Registers OnUpdate every frame until UpdateToken is cancelled by Deactivate, DestroySelf
        // or OnDisable.
        UpdateToken = ActionManager.OnUpdate(UpdateAction, this);
    }

    /// <summary>
    /// Keeps two frames of position history for CalculateHit, moves along the path while nothing is
    /// hit, and on a hit snaps to the hit point and resolves the target.
    /// </summary>
    private void OnUpdate(float deltaTime)
    {
        previousPosition2 = previousPosition;
        previousPosition = currentPosition;
        // TimeOfFlightDenominator acts as the reciprocal of flight time: with a value of 0.5, one
        // second of flight gives normalized time 0.5.
        currentTimeNormalized = currentTime * Physic.TimeOfFlightDenominator;

        currentPosition =  TerrainInfo.Interpolation(Physic.Points, currentTimeNormalized);
        if (CalculateHit())
        {
            canBreak = true;
            cachedTransform.position = lineCastResult.ClosestHit.point;
            // hitInterface is kept in a field because Deactivate reads it to choose between
            // despawning and only fading.
            hitInterface = lineCastResult.ClosestHit.collider.GetComponent<HitEvent>();

            PlayHitSound(hitInterface);

            if (hitInterface != null)
            {
                hitInterface.OnArrowEffect(lineCastResult.ClosestHit.point);
                // When OnArrowHit returns true the arrow despawns at once.
                if (hitInterface.OnArrowHit(this)) DestroySelf();
            }
            else
            {
                // Hitting an enemy projectile destroys both; canBreak is cleared because
                // DestroySelf already stopped the update and started despawning, so Deactivate
                // must not run too.
                var destroyableProjectile = lineCastResult.ClosestHit.collider.GetComponent<IDestroyableEnemyProjectile>();
                if (destroyableProjectile != null)
                {
                    destroyableProjectile.DestroySelf(this);
                    DestroySelf();
                    canBreak = false;
                }
                else
                {
                    QueryGroundHitTrigger(lineCastResult.ClosestHit.point);
                }
            }

            // Every hit adds a stat, including ground and projectile hits, which are recorded as
            // misses.
            Award(hitInterface);
        }
        else
        {
            cachedTransform.position = currentPosition;
            // Time advances only while nothing is hit, scaled by the game's speed-up factor.
            currentTime += deltaTime * BaseSingleton<GameControl>.Instance.SpeedUpFactor;
        }

        CalculateRotation();

        // canBreak is checked before the end-of-path test, so an arrow that passes normalized time
        // 1 flies one more frame before Deactivate.
        if (canBreak) Deactivate();

        if (currentTimeNormalized > 1)
        {
            currentTimeNormalized = 1;
            canBreak = true;
        }
    }

    private void QueryGroundHitTrigger(Vector3 point)
    {
        // The ground effect is looked up from the hit point and the arrow's path index.
        HitEffect.OnHit(BaseSingleton<SceneManager>.Instance.HitManager.EffectFromPoint(point, PathIndex), point);
    }

    private void PlayHitSound(HitEvent hitInterface)
    {
        // A thud without a HitEvent, a wood sound for the three shield hit types and a body sound
        // for all other types.
        if (hitInterface == null)
        {
            AudioManagerGenerated.Assets_SoundSFX_THUD_Bright_01_mono_wav.Play();
        }
        else
        {
            switch (hitInterface.HitType)
            {
                case HitTypeEnum.Shield:
                case HitTypeEnum.ChestShield:
                case HitTypeEnum.HeadShield:
                    AudioManagerGenerated.Assets_SoundSFX_ARROW_Hit_Wood_Shield_stereo_wav.Play();
                    break;
                default:
                    AudioManagerGenerated.Assets_SoundSFX_ARROW_Hit_Body_stereo_wav.Play();
                    break;
            }
        }

        // Armor-piercing arrows add an extra impact sound on top of the hit sound.
        switch (Type)
        {
            case ArrowType.ArmorPiercing:
                AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_armor_piercer_impact_wav.Play();
                break;
        }
    }

    private void Award(HitEvent hitInterface)
    {
        var stat = new ArrowStat();
        stat.ArrowType = (int)type;
        stat.DidHit = hitInterface != null;
        if (hitInterface != null)
            stat.HitType = hitInterface.HitType;

        GameControl.CurrentStat.ArrowsStats.Add(stat);
    }

    private HitEvent hitInterface;
    private LinecastHelper.LinecastClosest3DResult lineCastResult;
    private int HitLayers;
    private Vector3 currentCenterDown;
    private Vector3 currentCenterUp;
    /// <summary>
    /// Sweeps two parallel lines, one per box edge rotated with the arrow, from last frame's
    /// position to this one. If both miss, it retries from two frames back over the longer segment.
    /// The closest hit is left in lineCastResult.
    /// </summary>
    private bool CalculateHit()
    {
        currentCenterDown = cachedTransform.rotation * ColCenter + cachedTransform.rotation * ExtentBottomRight;
        currentCenterUp = cachedTransform.rotation * ColCenter + cachedTransform.rotation * ExtentTopRight;

        LinecastHelper.LinecastClosest3D(previousPosition + currentCenterDown, currentPosition + currentCenterDown,
                                         previousPosition + currentCenterUp, currentPosition + currentCenterUp,
                                         HitLayers, ref lineCastResult);
        if (!lineCastResult.DidHit)
        {
            if (LinecastHelper.LinecastClosest3D(previousPosition2 + currentCenterDown, currentPosition + currentCenterDown,
                                                 previousPosition2 + currentCenterUp, currentPosition + currentCenterUp,
                                                 HitLayers, ref lineCastResult))
            {
                return true;
            }
            else return false;
        }
        else return true;
    }

    /// <summary>
    /// Stops the update and fades the trail. An arrow with no HitEvent is despawned; one with a
    /// HitEvent only fades. Then spawns the type's impact particles and starts the kill-cam spin if
    /// it was active.
    /// </summary>
    private void Deactivate()
    {
        UpdateToken.Cancel();
        FadeOutTrail();

        if (hitInterface == null) PrepareDespawn();
        else FadeOutOnly();

        switch (Type)
        {
            case ArrowType.Normal:
                break;
            case ArrowType.ArmorPiercing:
            case ArrowType.Frozen:
            case ArrowType.Electric:
            case ArrowType.Explosive:
                ObjectPool.Spawn(Arrows.ParticlePathFromType(Type), (Transform)null, cachedTransform.position, Quaternion.identity);
                break;
            case ArrowType.Fire:
                ObjectPool.Spawn(Arrows.ParticlePathFromType(ArrowType.Explosive), (Transform)null, cachedTransform.position, Quaternion.identity);
                // Invoke looks the method up by name, so the string must match SpawnFire; the 0.2
                // delay follows the explosive particles.
                Invoke("SpawnFire", 0.2f);
                break;
        }

        DisableKillCamera();
    }

    private void SpawnFire()
    {
        RaycastHit groundHit;
        // Places the fire on the ground up to 2048 below the arrow, or at the arrow itself when
        // the ray finds nothing.
        bool hitGround = Physics.Raycast(new Ray(cachedTransform.position, Vector3.down), out groundHit, 2048f);
        var fire = ObjectPool.Spawn(Arrows.ParticlePathFromType(Type), (Transform)null, hitGround ? groundHit.point : cachedTransform.position, Quaternion.identity);
        fire.GetComponent<FireField>().SetPath(PathIndex, Arrows.ParticleDelayFromType(Type));
    }

    public override void OnDespawn(bool safe = false)
    {
        base.OnDespawn(safe);
        // With safe set the transform may already be gone; otherwise the arrow is detached from
        // any parent it was stuck to.
        if(safe && cachedTransform == null) return;
        cachedTransform.parent = null;
    }

    public void DestroySelf()
    {
        UpdateToken.Cancel();
        // Hides the sprite at once while the trail fades for 0.5, after which DespawnAction runs.
        Renderer.color = Renderer.color.SetAlpha(0);
        FadeOutTrailToken = ActionManager.CancelableAction(FadeOutTrailAction, DespawnAction, this, 0.5f);
        PrepareDespawn();
        DisableKillCamera();
    }

    #endregion
}
