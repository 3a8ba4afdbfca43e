/*
 * Moves a pooled fireball from the mage to the shooter's target along an arc and resolves what it
 * touches. Spawn sets the start point, end point and rotation, then calls StartMove, which runs
 * OnMove on each step for Duration. The first trigger contact snaps the fireball to the collider
 * and damages the shooter if that collider carries a HitEvent. It then despawns the fireball with
 * a sound and particle. Frozen, explosive and fire arrows can also destroy it in flight.
 */
using UnityEngine;

public class GoblinMageFireBall : BaseBehaviourPoolable, IDestroyableEnemyProjectile
{
    private const string RESOURCE_NAME = "GoblinMageFireBall";

    public string ParticleName;

    private ActionManagment.JobCancellationToken OnMoveToken;

    private static System.Action<object, float> OnMoveAction = (o, f) => { ((GoblinMageFireBall)o).OnMove(f); };

    private Vector3 currentDirection;
    private float currentAngle;

    public void CalculateRotation()
    {
        currentDirection = this.cachedTransform.position;
        // Angle of the current position seen from the world origin in the XY plane. A position of
        // (1, 1) gives 45 degrees, which is applied as the z rotation.
        currentAngle = Mathf.Atan2(currentDirection.y, currentDirection.x) * Mathf.Rad2Deg;
        cachedTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Quaternion.AngleAxis(currentAngle, Vector3.forward).eulerAngles.z));
    }

    public float Amplitude;

    public float Duration;
    public int Damage;

    private Vector3 m_position;
    private Vector3 startPosition;
    private Vector3 endPosition;

    public static void Spawn(Vector3 startPosition, Vector3 endPosition, Quaternion rotation)
    {
        GameObject obj = PoolManagement.ObjectPool.Spawn(RESOURCE_NAME, startPosition);
        GoblinMageFireBall behaviour = obj.GetComponent<GoblinMageFireBall>();
        behaviour.startPosition = startPosition;
        behaviour.endPosition = endPosition;
        behaviour.cachedTransform.rotation = rotation;
        behaviour.StartMove();
    }

    private bool hitHandled;

    private void StartMove()
    {
        // Reset on every spawn, because pooled fireballs keep the flag from their last flight.
        hitHandled = false;
        OnMoveToken = ActionManagment.ActionManager.CancelableAction(OnMoveAction, this, Duration);

        AudioManagerGenerated.Assets_SoundSFX_mage_fireball_wav.Play();
    }

    private void OnMove(float f)
    {
        Vector3Extension.Lerp(ref m_position, startPosition, endPosition, f);
        // Arc height is Sin(f·π)·Amplitude: zero at f = 0 and f = 1, and the full Amplitude at f =
        // 0.5.
        m_position.y += Mathf.Sin(f*Mathf.PI) * Amplitude;
        cachedTransform.position = m_position;
    }

    void OnDisable()
    {
        OnMoveToken.Cancel();
    }

    public void OnTriggerEnter(Collider collider)
    {
        // Only the first contact counts; any later trigger call is ignored.
        if (!hitHandled)
        {
            cachedTransform.position = collider.ClosestPointOnBounds(cachedTransform.position);
            cachedTransform.parent = collider.transform;

            if (collider.GetComponent<HitEvent>() != null)
            {
                // Damage reaches the shooter only through colliders that carry a HitEvent; other
                // contacts just destroy the fireball.
                Shooter.Instance.OnHit(Damage, "GoblinMage");
            }

            DestroySelf();
            hitHandled = true;
        }
    }

    private void DestroySelf()
    {
        AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_fireball_hit_wav.Play();
        SpawnParticle(cachedTransform.position);
        Despawn(false);
    }

    public void DestroySelf(Arrow arrow)
    {
        // Any other arrow type leaves the fireball untouched.
        if (arrow.Type == ArrowType.Frozen || arrow.Type == ArrowType.Explosive || arrow.Type == ArrowType.Fire)
        {
            DestroySelf();
            DailyMissionManager.Consume(AchievementCategoryType.Destroy_Fireball, 1);
        }
    }

    public void SpawnParticle(Vector3 position)
    {
        if (!string.IsNullOrEmpty(ParticleName))
        {
            PoolManagement.ObjectPool.Spawn(ParticleName, position);
        }
    }
}
