/*
 * Pooled lightning bolt drawn as a two-point line from its own position to an enemy's chest. Reset
 * starts a progress job over Duration, and each step re-aims the end point and scrolls the line
 * texture. Once progress reaches KillTime the left bolt asks the enemy to die, and a kill effect
 * spawns if it does. The bolt despawns at full progress, and disabling cancels the job.
 */
using ActionManagment;
using UnityEngine;

public class Lightning : BaseBehaviourPoolable
{
	protected ActionManagment.JobCancellationToken LightningMoveToken;

	public LineRenderer LightningLineRenderer;

	private BaseEnemy baseEnemy;

	public float KillTime;

	public float Duration;

	private bool isLeft;

	private Vector2 offset = default(Vector2);

	private bool isObjectKilled;

	private static System.Action<object, float> LightningMoveAction = delegate(object o, float f)
	{
		((Lightning)o).OnLightningMove(f);
	};

	public void Reset(BaseEnemy be, bool left)
	{
		isLeft = left;
		baseEnemy = be;
		LightningLineRenderer.SetPosition(0, cachedTransform.position);
		LightningLineRenderer.SetPosition(1, baseEnemy.ChestCollider.transform.position);
		offset = Vector2.zero;
		isObjectKilled = false;
		// The progress job reports a normalized value from 0 to 1 over Duration seconds to
		// OnLightningMove.
		LightningMoveToken = ActionManager.CancelableAction(LightningMoveAction, this, Duration, true);
	}

	public void OnLightningMove(float normalized)
	{
		// The end point follows the chest only while enemy and collider still exist; otherwise it
		// stays where it was last set.
		if (baseEnemy != null && baseEnemy.ChestCollider != null)
		{
			LightningLineRenderer.SetPosition(1, baseEnemy.ChestCollider.transform.position);
		}
		// The texture scrolls left as progress rises; the right bolt starts 0.25 ahead so paired
		// bolts do not look identical.
		offset.x = 0f - normalized + ((!isLeft) ? 0.25f : 0f);
		LightningLineRenderer.material.mainTextureOffset = offset;
		// The kill check runs once per Reset, on the first step at or past KillTime, and only the
		// left bolt of a pair can kill.
		if (!isObjectKilled && normalized >= KillTime)
		{
			isObjectKilled = true;
			if (isLeft && baseEnemy.KillByLightning())
			{
				BaseSingleton<GlobalPool>.Instance.LightningKill.Spawn(baseEnemy.LegLeftCollider.transform.position);
			}
		}
		if (normalized >= 1f)
		{
			Despawn(false);
		}
	}

	private void OnDisable()
	{
		LightningMoveToken.Cancel();
	}
}
