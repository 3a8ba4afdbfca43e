/*
 * Turns the archer projectile into a thrown rock that the shooter can knock out of the air with
 * any arrow. While the rock exists, GameControl.OverridePath holds the throwing miner's path
 * index. DestroySelf resets that to -1, then hides the rock, disables its collider, plays the
 * explosion sound and particle, and despawns it after a 0.5-second trail fade.
 */
using UnityEngine;

public class GoblinMinerRock : GoblinArcherArrow, IDestroyableEnemyProjectile
{
    public string ParticleName;
    public Collider Collider;

	protected override void SetRotation()
	{
		// Yaw follows the camera rotator, and roll comes from currentAngle.
		cachedTransform.rotation = Quaternion.Euler(
			new Vector3(
                0, 
                CameraRotator.Instance.cachedTransform.rotation.eulerAngles.y, 
				Quaternion.AngleAxis(currentAngle, normalizingQuaternion * Vector3.forward).eulerAngles.z
			)
		);
	}

    public void SpawnParticle(Vector3 position)
    {
        if (!string.IsNullOrEmpty(ParticleName))
        {
            PoolManagement.ObjectPool.Spawn(ParticleName, position);
        }
    }

    public override void Reset()
    {
        base.Reset();

        // Re-enables the collider that DestroySelf turned off, so a pooled rock can hit again.
        Collider.enabled = true;
    }

	public override void OnShooterHit ()
	{
		DestroySelf();
	}

	public override void Deactivate ()
	{
        DestroySelf();
    }

    protected override string KillerName
    {
        get { return "GoblinMiner"; }
    }

    public void DestroySelf()
    {
        // Reset to -1 even when the rock is already inactive.
        BaseSingleton<GameControl>.Instance.OverridePath = -1;

        // The effects and the despawn run only while IsActive is true.
        if (IsActive)
        {
            AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_molotov_explosion_wav.Play();
            OnUpdateToken.Cancel();
            Collider.enabled = false;
            Renderer.color = Renderer.color.SetAlpha(0);
            SpawnParticle(cachedTransform.position);
            FadeOutTrailToken = ActionManagment.ActionManager.CancelableAction(BaseArrow.FadeOutTrailAction, BaseBehaviourPoolable.DespawnAction, this, 0.5f, true);
            PrepareDespawn();
            
        }
    }

    public void DestroySelf(Arrow arrow)
    {
        // Every arrow type counts toward the mission and destroys the rock.
        DailyMissionManager.Consume(AchievementCategoryType.Destroy_Molotov, 1);
        DestroySelf();
    }

    internal void Reset(int pathIndex)
    {
        BaseSingleton<GameControl>.Instance.OverridePath = pathIndex;
    }
}
