/*
 * Bomb-carrying goblin: it plays a spark loop from reset until death, skips every tower climb
 * animation, and explodes in place when its bomb reaches the ground.
 */
using UnityEngine;

public sealed class GoblinBomber : GoblinBase
{
	public Transform Bomb;

	private AudioSourceComp sparks;

	public override void Reset(int pathIndex, int enemyID, bool activate = true)
	{
		base.Reset(pathIndex, enemyID, activate);
		// The spark loop follows the goblin's transform and is kept so Die can stop it.
		sparks = AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_spark_loop_wav.Play(cachedTransform);
	}

	public override void OnTowerEntry1()
	{
	}

	public override void OnTowerEntry2()
	{
	}

	public override void OnTowerEntry3()
	{
	}

	public override void Die(bool setLayer = true)
	{
		base.Die(setLayer);
		sparks.Stop();
	}

	internal void OnBombReachedGround()
	{
		PoolManagement.ObjectPool.Spawn(Arrows.ParticlePathFromType(ArrowType.Explosive), null, Bomb.position, Quaternion.identity);
		StopAllCoroutines();
		// Stops reactions and tweens driven by coroutines before running the explosion death.
		OnExplosion(true);
	}
}
