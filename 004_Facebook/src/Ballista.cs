/*
 * Pooled ballista bolt flying toward an enemy's chest. Reset records the target and start point,
 * then calls AfterShootDelay at once or after a delay. AfterShootDelay plays the launch sound and
 * registers a per-frame update that moves the bolt along a straight interpolation to the chest's
 * current position, re-read every frame. On arrival the enemy decides whether the hit kills it,
 * and hit sounds, blood and the hit animation play only then. Disabling cancels both pending jobs.
 */
using System;
using ActionManagment;
using UnityEngine;

public class Ballista : BaseBehaviourPoolable
{
	private ActionManagment.JobCancellationToken AfterShootDelayToken;

	private ActionManagment.JobCancellationToken OnUpdateToken;

	/// <summary>
	/// The static delegates receive the instance as the object argument, so one delegate instance
	/// serves every ballista.
	/// </summary>
	private static System.Action<object> AfterShootDelayAction = delegate(object o)
	{
		((Ballista)o).AfterShootDelay();
	};

	private static System.Action<object, float> OnUpdateAction = delegate(object o, float f)
	{
		((Ballista)o).OnUpdate(f);
	};

	private BaseEnemy baseEnemy;

	private Transform colliderTransform;

	private Vector3 startPosition;

	private Vector3 positionInternal;

	private float timeDelta;

	public float Speed;

	public Animation BallistaAnimation;

	private float speedModifier;

	/// <summary>
	/// d is the launch delay in seconds, and zero or less starts the flight at once; modifier
	/// scales the flight speed.
	/// </summary>
	public void Reset(BaseEnemy be, float d, float modifier = 1f)
	{
		speedModifier = modifier;
		baseEnemy = be;
		colliderTransform = baseEnemy.ChestCollider.transform;
		startPosition = cachedTransform.position;
		BallistaAnimation.Play("fly");
		if (d > 0f)
		{
			AfterShootDelayToken = ActionManager.CancelableAction(AfterShootDelayAction, this, d, false);
		}
		else
		{
			AfterShootDelay();
		}
	}

	private void AfterShootDelay()
	{
		AudioManagerGenerated.Assets_SoundSFX_WHOOSH_Wide_Slow_stereo_wav.Play();
		// Flight progress restarts at 0 so the bolt begins at its spawn position.
		timeDelta = 0f;
		OnUpdateToken = ActionManager.OnUpdate(OnUpdateAction, this, false);
	}

	private void OnUpdate(float deltaTime)
	{
		// The start stays fixed while the end follows the collider, so a moving target bends the
		// visible path.
		Vector3Extension.Lerp(ref positionInternal, startPosition, colliderTransform.position, timeDelta);
		cachedTransform.position = positionInternal;
		cachedTransform.LookAt(colliderTransform.position);
		// Progress grows by deltaTime·Speed·modifier; with Speed 2 and modifier 1 the flight lasts
		// half a second.
		timeDelta += deltaTime * Speed * speedModifier;
		// Past 1 the bolt snaps onto the target and its update is cancelled before the hit is
		// resolved, so the hit runs once.
		if (timeDelta > 1f)
		{
			cachedTransform.position = colliderTransform.position;
			OnUpdateToken.Cancel();
			if (baseEnemy.DieBallista(this))
			{
				AudioManagerGenerated.Assets_SoundSFX_ARROW_Hit_Metal_Armor_stereo_wav.Play();
				AudioManagerGenerated.Assets_SoundSFX_ARROW_Hit_Body_stereo_wav.Play();
				baseEnemy.Bleed(cachedTransform.position);
				BallistaAnimation.CrossFade("hit");
			}
		}
	}

	private void OnDisable()
	{
		AfterShootDelayToken.Cancel();
		OnUpdateToken.Cancel();
	}

	public override void OnDespawn(bool safe = false)
	{
		base.OnDespawn(safe);
		// Reparents to the root unless this is a safe despawn with the transform already gone.
		if (!safe || !(cachedTransform == null))
		{
			cachedTransform.parent = null;
		}
	}
}
