/*
 * Arrow that flies along a precomputed ballistic arc from its spawn point to the shooter's target,
 * raised or lowered by a random miss. Shoot rotates both ends about the vertical axis into one
 * plane, solves the launch velocity for FlightTime, samples Precision + 1 points and rotates them
 * back to world space. OnUpdate moves the arrow through these points each frame and turns it along
 * its motion. On touching a collider the arrow sticks to it, hurts the shooter if the collider
 * carries HitEvent, and deactivates.
 */
using UnityEngine;
using System;
using ActionManagment;

public class GoblinArcherArrow : BaseArrow
{
    #region Const
    public const int Precision = 50;
    #endregion

    #region Vars

    protected ActionManagment.JobCancellationToken OnUpdateToken;

    public float MissRange;
    public float FlightTime;
    public float AdditionalSpeed;
    public int Damage;

    /// <summary>
    /// Holds Precision + 1 samples (51 for Precision 50) so both ends of the arc are included.
    /// </summary>
    private Vector3[] Points = new Vector3[Precision + 1];

    #region Calculation Vars

    private Vector3 startPosition, endPosition;
    private Vector3 directionVector;
    private Vector3 startPositionProjected, endPositionProjected;
    private Vector3 endPositionProjectedNormalized;
    private float rotationAngle;

    protected Quaternion normalizingQuaternion;
    private Quaternion inverseQuaternion;

    private Vector3 velocity;

    private PhysicsExtension.AngleResult angleResult;
    private float timeOfFlight,timeOfFlightDenominator;

    private float currentTime,currentTimeNormalized;
    private Vector3 previousPosition;
    protected Vector3 currentPosition, currentDirection;
    protected float currentAngle;
    #endregion

    #endregion

    #region Functional Functions
    protected static Action<object, float> OnUpdateAction = (o, f) => ((GoblinArcherArrow)o).OnUpdate(f);

    public static Vector3 RotationBase = Vector3.left;

    public static void Spawn(Vector3 position)
    {
        PoolManagement.ObjectPool.Spawn<GoblinArcherArrow>("Arrow_GoblinArcher", position).Shoot();
    }


    public virtual void CalculateRotation()
    {
        currentDirection = cachedTransform.position - previousPosition;
        currentAngle = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg;

        SetRotation();
    }

    protected virtual void SetRotation()
    {
        cachedTransform.rotation = Quaternion.Euler(
            new Vector3(
                   0,
                   360 - normalizingQuaternion.eulerAngles.y,
                   Quaternion.AngleAxis(currentAngle, normalizingQuaternion * Vector3.forward).eulerAngles.z));
    }
    #endregion

    #region What we really want
    /// <summary>
    /// Uniform vertical aim error in the range [-MissRange, MissRange].
    /// </summary>
    public float GetRandom { get { return UnityEngine.Random.Range(-MissRange, MissRange); } }

    public void Shoot()
    {
        startPosition = cachedTransform.position;
        endPosition = BaseSingleton<Shooter>.Instance.Target.position.AddY( GetRandom);

        directionVector.x = startPosition.x;
        directionVector.z = startPosition.z;
        // directionVector.y is never assigned and stays 0, so the angle is purely horizontal. The
        // sign of the start z picks the rotation direction.
        rotationAngle = Vector3.Angle(directionVector,RotationBase) * (startPosition.z < 0 ? 1 : -1);

        normalizingQuaternion = Quaternion.Euler(new Vector3(0, rotationAngle, 0));
        inverseQuaternion = Quaternion.Inverse(normalizingQuaternion);

        startPositionProjected = normalizingQuaternion * startPosition;
        endPositionProjected = normalizingQuaternion * endPosition;
        // Target relative to the start in the rotated frame; the arc is solved in its x and y
        // only.
        endPositionProjectedNormalized = endPositionProjected - startPositionProjected;

        velocity.x = endPositionProjectedNormalized.x / FlightTime;
        // This velocity reaches the target after exactly FlightTime under gravity. With FlightTime
        // 2, a horizontal gap of 20, no height gap and gravity -9.81, vx = 10 and vy = (0 + 0.5 *
        // 9.81 * 4) / 2 = 9.81.
        velocity.y = (endPositionProjectedNormalized.y + 0.5f * -UnityEngine.Physics.gravity.y * FlightTime * FlightTime) / FlightTime;

        angleResult = PhysicsExtension.AngleToHitCoordinate(velocity, endPositionProjectedNormalized.x, endPositionProjectedNormalized.y);

        timeOfFlight = PhysicsExtension.TimeOfFlight(velocity, endPositionProjectedNormalized.y, angleResult.AngleHigherRadian);
        timeOfFlightDenominator = 1f / timeOfFlight;
        for (int i = 0; i <= Precision; i++)
        {
            float delta = i / (float)Precision;
            currentTime = timeOfFlight * delta;
            // Each sample is offset by the projected start before the inverse rotation, which
            // returns it to world space.
            Points[i] = inverseQuaternion * ((PhysicsExtension.PositionAtTimeDelta(velocity, Vector2.zero, angleResult.AngleHigherRadian, currentTime)).ToVector3() + startPositionProjected);
        }

        currentTime = 0;
        currentTimeNormalized = 0;
        // Starting one step behind Points[0] makes the first update's direction Points[1] -
        // Points[0] instead of a zero vector.
        currentPosition = Points[0] - (Points[1] - Points[0]);
        OnUpdateToken = ActionManager.OnUpdate(OnUpdateAction, this, false);
    }

    public override void CancelTokens()
    {
        base.CancelTokens();
        OnUpdateToken.Cancel();
    }

    private void OnUpdate(float deltaTime)
    {
        if (currentTimeNormalized < 1)
        {
            previousPosition = currentPosition;
            // Normalized time is computed before time advances. A frame that reaches 1 still moves
            // the arrow, and the next frame deactivates it.
            currentTimeNormalized = currentTime * timeOfFlightDenominator;
            currentPosition = TerrainInfo.Interpolation(Points, currentTimeNormalized);
            cachedTransform.position = currentPosition;
            // The speed-up factor and AdditionalSpeed scale path time, so a 2-second arc with
            // factor 2 and AdditionalSpeed 1 is crossed in 1 second.
            currentTime += deltaTime * BaseSingleton<GameControl>.Instance.SpeedUpFactor * AdditionalSpeed;
            CalculateRotation();
        }
        else
        {
            Deactivate();
        }
    }

    protected virtual string KillerName { get { return "GoblinArcher"; } }
    public void OnTriggerEnter(Collider collider)
    {
        if (IsActive)
        {
            // Snapping to the collider surface and parenting to it keeps the arrow stuck where it
            // hit.
            cachedTransform.position = collider.ClosestPointOnBounds(cachedTransform.position);
            cachedTransform.parent = collider.transform;
            if (collider.GetComponent<HitEvent>() != null)
                BaseSingleton<Shooter>.Instance.OnHit(Damage, KillerName);

            OnShooterHit();
        }
    }
    public virtual void OnShooterHit()
    {
        Deactivate();
    }

    public virtual void Deactivate()
    {
        OnUpdateToken.Cancel();
        IsActive = false;
        Trail.enabled = false;
        FadeOutTrail();
        PrepareDespawn();
    }
    #endregion

    #region Overridden methods
    public override void Reset()
    {
        InitializeBaseComponents();
    }
    #endregion
}
