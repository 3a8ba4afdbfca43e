/*
 * Turns a single touch drag into a bow shot: each frame it reads touches, tracks one aiming finger
 * and turns its vertical drag into the vertical part of Force. While aiming it draws a predicted
 * path and poses the shooter. On release it spawns the arrow in LateUpdate, and it may check
 * sampled enemy head positions to start the kill camera. Shooting is blocked through the canShoot
 * bitmask, where reload sets bit 64 for ReloadTime. Update runs input first, then start, move,
 * indicator and shoot, so one press can begin aiming in the same frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ActionManagment;
using RalroRo;
using RalroRo.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;

public class ArrowSpawner : BaseSingleton<ArrowSpawner> {
    /// <summary>
    /// Turns AlphaStart and AlphaEnd from a 0–255 range into 0–1; for example, 128 becomes about
    /// 0.5.
    /// </summary>
    public const float AlphaDenominator = 1/255f;
    public const int SHOOT_SCARECROW = 8;

    public const float BaseForceForCalculations = -18f;
    private const float BaseReferenceX = 21f;
    private const float BaseReferenceYDelta = .44f;
    private const string TurnBlockKey = "TurnBlock";

    public float AlphaStart;
    public float AlphaEnd;

    /// <summary>
    /// The bow force divided by BaseForceForCalculations (-18), used to scale drag input; a bow
    /// force of 18 gives -1, which flips the sign in MoveArrow.
    /// </summary>
    private float CurrentForceForCalculations;
    private float CurrentForceByBow;

    public Vector3 Force;
    private bool displayIndicator;
    public int IndicatorDensity;
    public Vector2 xClamp;
    public Vector2 angleClamp;
    public LineRenderer Line;
    public LineRenderer TutorialLine;
    public Color TutorialLineStartColor;
    public Color TutorialLineEndColor;
    public bool CalculateEndPoint;

    public Sprite ArrowSprite;

    /// <summary>
    /// Bitmask of blocking reasons: each caller sets its own bit and clears it again, and shooting
    /// is allowed only when no bit is set.
    /// </summary>
    private int canShoot;

    private bool shootRequested;
    private bool turnBlocked;
    public float ReloadTime;
    public float SmoothDampDelta;

    private bool pressed;
    private bool released;
    private float BaseY;

    public const int MaxTouchSize = 11;
    /// <summary>
    /// Finger slot that owns the current aim; -1 means no finger is aiming.
    /// </summary>
    private int touchIndex = -1;

    private IEnumerator IsReadyToShootEnumerator;

    /// <summary>
    /// One flag shared by all fingers; it makes ProcessInput zero the first non-zero vertical move
    /// after any touch begins.
    /// </summary>
    private bool FirstSkipped;

    private bool currentPressed;
    private bool currentReleased;
    private bool isPressed;
    
    private Color m_selectedColor = Color.white;
    
    public Func<bool> MoveBlocked;

    public Action OnValidForce;
    public bool ValidForceHandled;

    public Action<float> OnForceChanged;
    public float targetForce;

    /// <summary>
    /// These per-finger arrays are indexed by the clamped fingerId, so they hold MaxTouchSize
    /// slots.
    /// </summary>
    private Vector2[] DeltaData = new Vector2[MaxTouchSize];
    public float deltaY;
    private float ScreenDPICoefficient;
    private bool[] NonGUIHit = new bool[MaxTouchSize];
    private Vector2[] lastMouseposition = new Vector2[MaxTouchSize];

    /// <summary>
    /// One list per enemy checked in LateReset, holding per-sample head and arrow boxes; it is read
    /// only by OnDrawGizmos.
    /// </summary>
    private static List<List<PositionInfo>> EnemyPositionsSampled = new List<List<PositionInfo>>();
    private class PositionInfo {
        public Vector3 Position;
        public float Radius;

        public Vector3 Min;
        public Vector3 Max;

        public bool WillHit;
    }
    public Arrow GizmoArrow;

    public Func<bool> AllowShoot;
    public Action OnArrowShoot;

    public bool CanShoot => canShoot == 0;


    /// <summary>
    /// Clears only the given bits; for example, with 72 (64|8) set, EnableShoot(64) leaves 8 and
    /// CanShoot stays false.
    /// </summary>
    public void EnableShoot(int id) {
        canShoot &= ~id;
    }
    public void DisableShoot(int id) {
        canShoot |= id;
    }

    public bool ShootRequested {
        get {
            return shootRequested;
        }
        private set {
            shootRequested = value;
        }
    }

    //Блокирует поворот камеры (сделано для отключения поворота камеры пока летит стрела)
    public bool TurnBlocked => ShootRequested || turnBlocked;
    private JobCancellationToken LateResetToken;
    private JobCancellationToken EnableTurnToken;
    private JobCancellationToken EnableShootToken;
    /// <summary>
    /// Static delegates take the instance as an object argument, so the scheduled calls need no
    /// closure for each shot.
    /// </summary>
    private static Action<object> LateResetAction = o => ((ArrowSpawner)o).LateReset();
    private static Action<object> EnableTurnAction = o => ((ArrowSpawner)o).turnBlocked = false;
    private static Action<object> EnableShootAction = o => ((ArrowSpawner)o).EnableShoot(64);

    public bool DrawGizmos;
    public float PrevDistance;
    public float Distance;

    public Vector3 LastPosition;
    public Vector3 GroundPosition;
    public float AdditionalY;
    public Vector3 MinPos;
    public Vector3 MaxPos;
    public float AnimAngle;
    public float TestAnimAngle;
    public float HitAngle;
    public float TestHitAngle;


    public override void RalroRoAwake() {
        base.RalroRoAwake();

        OnSelectedSlotChanged(-1);
        CurrentForceByBow = Bows.CurrentSettingBow.Force;
        CurrentForceForCalculations = CurrentForceByBow / BaseForceForCalculations;

        // For example, a bow force of 18 gives (18 + 21) * 0.44 = 17.16.
        BaseY = (CurrentForceByBow + BaseReferenceX) * BaseReferenceYDelta;

        // Scales drags to a 300 dpi reference; at 450 dpi a 30-pixel move counts as 20, and an
        // unknown dpi of 0 gives 1.
        ScreenDPICoefficient = Screen.dpi > 0 ? Screen.dpi / 300 : 1f;
    }

    private Color selectedColor {
        get {
            return m_selectedColor;
        }
        set {
            // The stored color has half alpha; the line's gradient ends then take their alpha from
            // AlphaStart and AlphaEnd.
            m_selectedColor = value.SetAlpha(.5f); 
            
            Line.SetColors(m_selectedColor.SetAlpha(AlphaDenominator * AlphaStart), m_selectedColor.SetAlpha(AlphaDenominator * AlphaEnd));
            Line.material.SetColor("_TintColor", m_selectedColor);
        }
    }

    public void OnSelectedSlotChanged(int index) {
        // -1 means no slot and gives white; any other index takes the color of that arrow type.
        if (index == -1) {
            selectedColor = Color.white;
        }
        else {
            selectedColor = Arrows.ColorFromType(GameControl.GameArrows[index].Type);
        }
    }

    void OnPointerPressed(int i) {
        // A press counts only off the UI and while shooting is allowed; the first such finger
        // takes the aim, and a second one sets SlotSelected to 0.
        if (NonGUIHit[i] && CanShoot) {
            if (touchIndex == -1) {
                touchIndex = i;
                pressed = true;
                released = false;

                targetForce = 0;
            }
            else {
                GameControl.SlotSelected = 0;
            }
        }
    }
    
    void OnPointerReleased(int i) {
        // Only the release of the aiming finger ends the aim; other fingers are ignored.
        if (touchIndex == i) {
            touchIndex = -1;
            released = true;

            targetForce = 0;
        }
    }

    /// <summary>
    /// Polls every frame until all blocking bits are clear, then calls ReadyToShoot, which does
    /// nothing, and drops its own reference.
    /// </summary>
    private IEnumerator IsReadyToShoot() {
        while (!CanShoot) {
            yield return null;
        }

        ReadyToShoot();
        IsReadyToShootEnumerator = null;
    }

    public void ReadyToShoot() {
    }

    public void Update() {
        ProcessInput();

        if (CanStartShooting) {
            StartShooting();
        }

        if (CanMovingArrow) {
            MoveArrow();
        }

        if (CanDisplayIndicator) {
            DisplayIndicator();
        }

        if (CanShootArrow) {
            ShootArrow();
        }

        // If the game ends while aiming, this cancels the aim and sets reload bit 64; nothing in
        // this method clears that bit again.
        if (displayIndicator && GameControl.IsGameOver) {
            released = false;
            ShootRequested = false;
            displayIndicator = false;
            ForceClearIndicator();

            DisableShoot(64);

            Shooter.Instance.StopAll();
        }
    }

    private void ProcessInput() {
        for (int i = 0; i < Input.touchCount; i++) {
            // Touches past the eleventh are logged and skipped.
            if (i >= 11) {
                Debug.LogError("Too many touches!");
            }
            else {
                var touch = Input.GetTouch(i);
                
                int index = touch.fingerId;
                // FingerIds above 10 all share slot 10.
                index = Mathf.Clamp(index, 0, MaxTouchSize - 1);

                currentPressed = touch.phase == TouchPhase.Began;      
                currentReleased = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;

                // A new touch starts from zero delta, and the next non-zero vertical move is
                // zeroed too. Later samples are the position change since the last frame, with the
                // sign flipped when InvertControl is set.
                if (currentPressed) {
                    FirstSkipped = false;
                    DeltaData[index] = Vector2.zero;
                }
                else if (!FirstSkipped && !Mathf.Approximately(touch.deltaPosition.y, 0)) {
                    FirstSkipped = true;
                    DeltaData[index] = Vector2.zero;
                }
                else {
                    DeltaData[index] = (touch.position - (Vector2)lastMouseposition[index]) * (TinyData.Instance.InvertControl ? -1 : 1);
                }

                // Marks the touch as over UI so OnPointerPressed can ignore it.
                NonGUIHit[index] = !EventSystem.current.IsPointerOverGameObject(index);
                lastMouseposition[index] = touch.position;
                
                if (currentPressed && !currentReleased) {
                    OnPointerPressed(index);
                }

                if (currentReleased) {
                    OnPointerReleased(index);
                }
            }
        }
    }

    private bool CanMovingArrow {
        get {
            // Aim updates only while a shot is requested, shooting is allowed and the aiming
            // finger is still down.
            return ShootRequested && CanShoot && touchIndex != -1;
        }
    }

    private void MoveArrow() {
        deltaY = DeltaData[touchIndex].y;
        deltaY = deltaY / ScreenDPICoefficient;
        // SmoothStep clamps deltaY/50 to 0..1, so the size of the move rises smoothly up to 200 at
        // 50 units; 25 gives t = 0.5, which gives 100. The sign is kept.
        deltaY = Mathf.Sign(deltaY) * Mathf.SmoothStep(0, 200, Mathf.Abs(deltaY / 50));

        // Adds to the existing force, so the aim builds up over frames instead of following the
        // finger's absolute position.
        targetForce += -1 * (deltaY * TinyData.Instance.Sensitivity) * CurrentForceForCalculations;

        Force.x = CurrentForceByBow;

        // The bounds are 2.1 and -1.45 times the bow force; a force of 20 gives 42 and -29.
        targetForce = MathfHelper.MinMax(targetForce, CurrentForceByBow * 2.1f, -CurrentForceByBow * 1.45f);

        Force.y = targetForce;

        if (float.IsNaN(Force.y)) {
            Force = Force.SetY(0f);
        }

        if (OnForceChanged != null)
            OnForceChanged((Force.y));

    }
    
    private bool CanStartShooting {
        get {
            // Starting also needs an arrow type with stock left and shooting not blocked by
            // GameControl.
            return CanShoot && touchIndex != -1 && pressed && GameControl.GameArrows.Any(p => p.CurrentQuantity > 0) && !BaseSingleton<GameControl>.Instance.IsShootingBlocked;
        }
    }

    void StartShooting() {
        displayIndicator = true;
        ShootRequested = true;
        // Clearing pressed makes StartShooting run once per press.
        pressed = false;
        Shooter.Instance.StartShooting();
    }

    private bool CanShootArrow {
        get {
            // The arrow is fired on release of the aiming finger, but only while the shooter is
            // alive.
            return ShootRequested && CanShoot && released && Shooter.Instance.IsAlive;
        }
    }

    public void ForceClearIndicator() {
        Line.SetVertexCount(0);
    }

    /// <summary>
    /// Aim state is reset before the AllowShoot check, so a refused shot still clears the line and
    /// needs a new press. With no AllowShoot set, the shot goes ahead without calling OnArrowShoot.
    /// </summary>
    void ShootArrow() {
        released = false;
        ShootRequested = false;
        displayIndicator = false;
        ForceClearIndicator();

        if (AllowShoot != null) {
            if (AllowShoot()) {
                if (OnArrowShoot != null) {
                    OnArrowShoot();
                }
            }
            else {
                return;
            }
        }

        // With TargetFocus, camera turning is blocked, and the earlier unblock is cancelled and
        // scheduled again one second later.
        if (TinyData.Instance.TargetFocus) {
            EnableTurnToken.Cancel();
            EnableTurnToken = ActionManager.CancelableAction(EnableTurnAction, this, 1f, false);
            turnBlocked = true;
        }

        // The arrow is spawned in LateUpdate by LateReset, not in this frame's Update.
        LateResetToken = ActionManager.OnLateUpdateOnce(LateResetAction, this);
    }

    void LateReset() {
        // With no slot selected, nothing is spawned and no reload starts.
        if (GameControl.SlotSelected < 0) {
            return;
        }

        Arrow spawnedArrow;
        GizmoArrow = spawnedArrow = Arrow.SpawnArrow(cachedTransform.position, CameraRotator.CurrentRotation, selectedColor, Force,
                    AdditionalY, GameControl.SelectedArrow.Type, BaseSingleton<GameControl>.Instance.CurrentIndex);


        EnemyPositionsSampled.Clear();
        if (TinyData.Instance.BloodMode && !BaseSingleton<GameControl>.Instance.DisableKillCam) {
            // Head-shot checks run on a 25% chance, or always when AlwaysShowHeadshots is set.
            var headShotAllowed = UnityEngine.Random.Range(0f, 1f) < .25f;

            if (BaseSingleton<GameControl>.Instance.AlwaysShowHeadshots || headShotAllowed) {
                foreach (var enemy in BaseSingleton<GameControl>.Instance.CurrentEnemies) {
                    if (!enemy.IsAlive) {
                        continue;
                    }

                    if (enemy.HeadCollider == null) {
                        continue;
                    }

                    // Only live enemies with a head collider, on the arrow's path and with
                    // TimeDelta up to 0.8 are checked.
                    if (enemy.PathIndex != spawnedArrow.PathIndex) {
                        continue;
                    }

                    if (enemy.TimeDelta > 0.8f) {
                        continue;
                    }

                    Vector3 headAtLanding;
                    var validPos = enemy.PositionSampledAtTimeDelta(spawnedArrow.Physic.TimeOfFlight, HitTypeEnum.Head, out headAtLanding);
                    // The check goes on when the landing sample is invalid or the arrow's last
                    // point lies at or before the head's x.
                    if (!validPos || spawnedArrow.Physic.LastPoint.x <= headAtLanding.x) {

                        EnemyPositionsSampled.Add(new List<PositionInfo>());

                        // The head center's offset from the enemy root is added to each sampled
                        // root position.
                        var headCenter = enemy.HeadCollider.bounds.center - enemy.cachedTransform.position;
                        var willHit = false;


                        Vector3[] headPositions;
                        enemy.PositionsSampledAtTimeDelta(spawnedArrow.Physic.Times, HitTypeEnum.Head, out headPositions);
                        float headColliderRadius = enemy.HeadCollider.radius;

                        // Reads indices 0 to 100, so the sampled head positions, Points and both
                        // AABB arrays must hold at least 101 entries.
                        for (int i = 0; i <= 100; i++) {
                            var enemyPosition = headPositions[i];
                            var arrowPosition = spawnedArrow.Physic.Points[i];

                            // Samples more than 1.2 apart in x are skipped and are neither tested
                            // nor recorded.
                            if (Mathf.Abs(enemyPosition.x - arrowPosition.x) > 1.2f) {
                                continue;
                            }

                            var hit = PhysicsExtension.AABBCircleIntersection(
                                spawnedArrow.Physic.AABBMin[i],
                                spawnedArrow.Physic.AABBMax[i],
                                enemyPosition + headCenter,
                                headColliderRadius);

                            // Any single sample hit is enough; AlwaysShowHeadshots forces a hit
                            // only if at least one sample passes the x check.
                            willHit |= hit || BaseSingleton<GameControl>.Instance.AlwaysShowHeadshots;

                            EnemyPositionsSampled.LastOrDefault().Add(new PositionInfo {
                                Position = enemyPosition + headCenter,
                                Radius = headColliderRadius,
                                Min = spawnedArrow.Physic.AABBMin[i],
                                Max = spawnedArrow.Physic.AABBMax[i],
                                WillHit = hit
                            });

                        }

                        if (willHit) {
                            spawnedArrow.ActivateKillCamera();
                        }
                    }
                }
            }
        }

        // Sets reload bit 64 and schedules EnableShoot(64) after ReloadTime; a running readiness
        // coroutine is replaced.
        DisableShoot(64);
        EnableShootToken = ActionManager.CancelableAction(EnableShootAction, this, ReloadTime, true);

        if (IsReadyToShootEnumerator != null) StopCoroutine(IsReadyToShootEnumerator);
        StartCoroutine(IsReadyToShootEnumerator = IsReadyToShoot());

        Shooter.Instance.PlayArrow();
        BaseSingleton<GameControl>.Instance.OnArrowFired();
    }

    /// <summary>
    /// Cancels pending unblock, reload and spawn calls so none run on a disabled spawner.
    /// </summary>
    public void OnDisable() {
        EnableTurnToken.Cancel();
        EnableShootToken.Cancel();
        LateResetToken.Cancel();
    }

    public void OnDrawGizmos() {
        if (!DrawGizmos) {
            return;
        }

        var delta = .1f;
        
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(LastPosition, delta);
        
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(GroundPosition, delta);
        
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(MinPos, delta);
        
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(MaxPos, delta);

        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(base.cachedTransform.position.AddY(AdditionalY), delta);
        
        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(base.cachedTransform.position, delta);

        Gizmos.color = Color.white;

        // Samples with a hit are drawn red; the color goes back to white after each sample.
        foreach(var info in EnemyPositionsSampled) {
            foreach (var position in info) {
                if (position.WillHit) {
                    Gizmos.color = Color.red;
                }
                
                Gizmos.DrawSphere(position.Position, position.Radius);
                Gizmos.DrawLine(position.Min, position.Max);
                Gizmos.color = Color.white;
            }
        }
    }
    

    private bool CanDisplayIndicator {
        get {
            // The preview needs a non-zero force from MoveArrow.
            return displayIndicator && Force != Vector3.zero && Shooter.Instance.IsAlive;
        }
    }

    private void DisplayIndicator() {
        // Angle from Vector2Extension.left to Force, negative when Force points downward; the
        // launch angle is then 180 minus it, in radians.
        AnimAngle = Vector2.Angle(Force, Vector2Extension.left) * Mathf.Sign(Force.y);

        var speed = Force.magnitude;
        TestHitAngle = 180 - AnimAngle;
        
        var angle = HitAngle = (180 - AnimAngle) * Mathf.Deg2Rad;

        // Distance to the ground at the real launch height.
        float distance  = PrevDistance = PhysicsExtension.DistanceTraveled(Force, cachedTransform.position.y, angle);

        LastPosition = CameraRotator.CurrentRotation * new Vector3(distance + cachedTransform.position.x, 
            PhysicsExtension.HeightAtX(speed, cachedTransform.position.y, distance, angle, -ArrowPhysic.Gravity));

        var currentPath = BaseSingleton<GameControl>.Instance.CurrentPath;
        for (int i = 0, max = currentPath.Length; i < max - 1; i++) {
            // Finds the path segment whose x range strictly holds the landing x and interpolates
            // on it; with bX 10, aX 20 and x 14, t is 0.4. A later match overwrites an earlier
            // one.
            if (currentPath[i + 1].x > LastPosition.x && currentPath[i].x < LastPosition.x) {
                MaxPos = currentPath[i + 1];
                MinPos = currentPath[i];
                
                var aX = currentPath[i + 1].x;
                var bX = currentPath[i].x;
                var v = LastPosition.x;

                var t = (v - bX) / (aX - bX);

                GroundPosition = Vector3.Lerp(currentPath[i], currentPath[i + 1], t);
            }
        }


        // Raising the start height by 6 lengthens the drawn range, while point heights still use
        // the real height. AdditionalY is also passed to SpawnArrow.
        AdditionalY = 6;
        distance  = Distance = PhysicsExtension.DistanceTraveled(Force, cachedTransform.position.y + AdditionalY, angle);

        // CalculateEndPoint adds one point past the computed distance.
        if (CalculateEndPoint)
            Line.SetVertexCount(IndicatorDensity + 2);
        else
            Line.SetVertexCount(IndicatorDensity + 1);


        Vector3 prevPosition = Vector3.zero;

        for (int i = 0, max = IndicatorDensity + (CalculateEndPoint ? 1 : 0); i <= max; i++) {
            // Even steps in x; with density 10 and distance 30 each step is 3, and the extra end
            // point lands at 33.
            float x = distance * i / IndicatorDensity;
            float y = PhysicsExtension.HeightAtX(speed, cachedTransform.position.y, x, angle, -ArrowPhysic.Gravity);

            var position = CameraRotator.CurrentRotation * new Vector3(x + cachedTransform.position.x, y);

            RaycastHit res;
            // Tests each segment against layer mask 2048; on a hit the line ends at the hit point
            // and drops its later vertices.
            if (i > 0 && Physics.Linecast(prevPosition, position, out res, 2048)) {
                Line.SetPosition(i, res.point);

                Line.SetVertexCount(i + 1);
                break;
            }
            
            Line.SetPosition(i, position);

            prevPosition = position;
        }
        
        Shooter.Instance.SetShooterState(Force, AnimAngle, false);
    }

    /// <summary>
    /// Draws the same kind of arc on TutorialLine for a given force, but with no AdditionalY and no
    /// collision cut-off.
    /// </summary>
    public void SetTutorialLine(Vector3 force) {
        TutorialLine.SetColors(TutorialLineStartColor, TutorialLineEndColor);
        TutorialLine.material.SetColor("_TintColor", TutorialLineStartColor);

        var AnimAngle = Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y);

        Shooter.Instance.SetShooterState(force, AnimAngle, false);

        
        var angle = (180 - AnimAngle) * Mathf.Deg2Rad;
        
        var distance  = PhysicsExtension.DistanceTraveled(force, cachedTransform.position.y, angle);
        
        TutorialLine.SetVertexCount(IndicatorDensity + (CalculateEndPoint ? 2 : 1));

        for (int i = 0, max = IndicatorDensity + (CalculateEndPoint ? 1 : 0); i <= max; i++) {
            float x = distance * i / IndicatorDensity;
            float y = PhysicsExtension.HeightAtX(force, cachedTransform.position.y, x, angle);

            var position = CameraRotator.CurrentRotation * new Vector3(x + cachedTransform.position.x, y);

            TutorialLine.SetPosition(i, position);
        }
    }

    public void ClearTutorialLine() {
        TutorialLine.SetVertexCount(0);
    }

    internal void SetValidTutorialLine() {
        // Sets both line ends to width 0.2.
        TutorialLine.SetWidth(0.2f, 0.2f);
    }
}
