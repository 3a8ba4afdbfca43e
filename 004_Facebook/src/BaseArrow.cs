/*
 * Base for pooled arrows with a sprite and a trail, sequencing their fade-out through
 * ActionManager jobs. PrepareDespawn waits 3 seconds, then StartDespawn fades the sprite alpha
 * from 1 to 0 over 3 seconds and ends with the pool's despawn action. FadeOutOnly fades without
 * despawning, and FadeOutTrail shrinks the trail time over half a second. InitializeBaseComponents
 * restores alpha and trail length on reuse, and every token is cancelled on Free and OnDestroy.
 */
using ActionManagment;
using UnityEngine;

public class BaseArrow : BaseBehaviourPoolable
{
	public const float DespawnDelay = 3f;

	public const float DespawnFade = 1f;

	protected ActionManagment.JobCancellationToken StartDespawnToken;

	protected ActionManagment.JobCancellationToken FadeOutToken;

	protected ActionManagment.JobCancellationToken FadeOutOnlyToken;

	protected ActionManagment.JobCancellationToken FadeOutTrailToken;

	protected System.Action<object> StartDespawn;

	/// <summary>
	/// The progress f runs from 0 to 1 over the job, so alpha goes from 1 down to 0.
	/// </summary>
	private static System.Action<object, float> FadeOut = delegate(object o, float f)
	{
		BaseArrow baseArrow = (BaseArrow)o;
		baseArrow.Renderer.color = baseArrow.Renderer.color.SetAlpha(1f - f);
	};

	protected static System.Action<object, float> FadeOutTrailAction = delegate(object o, float f)
	{
		BaseArrow baseArrow = (BaseArrow)o;
		// The trail length shrinks from its cached original to zero as f goes from 0 to 1.
		baseArrow.Trail.time = Mathf.Lerp(baseArrow.TrailTime, 0f, f);
	};

	public SpriteRenderer Renderer;

	public TrailRenderer Trail;

	protected bool TrailTimeCached;

	protected float TrailTime;

	protected bool IsActive;

	public BaseArrow()
	{
		// Set per instance in the constructor, but it works only on the object argument, so the
		// token lands on whichever arrow is passed.
		StartDespawn = delegate(object o)
		{
			BaseArrow baseArrow = (BaseArrow)o;
			baseArrow.FadeOutToken = ActionManager.CancelableAction(FadeOut, BaseBehaviourPoolable.DespawnAction, o, 3f, true);
		};
	}

	protected void PrepareDespawn()
	{
		StartDespawnToken = ActionManager.CancelableAction(StartDespawn, this, 3f, true);
	}

	protected void FadeOutTrail()
	{
		FadeOutTrailToken = ActionManager.CancelableAction(FadeOutTrailAction, this, 0.5f, true);
	}

	public void FadeOutOnly()
	{
		FadeOutOnlyToken = ActionManager.CancelableAction(FadeOut, this, 3f, true);
	}

	/// <summary>
	/// The original trail time is read once, on first use, because FadeOutTrail shrinks Trail.time
	/// and a later read would store the shortened value.
	/// </summary>
	protected void InitializeBaseComponents()
	{
		IsActive = true;
		if (!TrailTimeCached)
		{
			TrailTime = Trail.time;
			TrailTimeCached = true;
		}
		Trail.time = TrailTime;
		Trail.enabled = true;
		Renderer.color = Renderer.color.SetAlpha(1f);
	}

	public override void Free()
	{
		CancelTokens();
	}

	public void OnDestroy()
	{
		CancelTokens();
	}

	/// <summary>
	/// Virtual so subclasses can cancel extra jobs; cancelling every job stops a fade or despawn
	/// from firing on a recycled arrow.
	/// </summary>
	public virtual void CancelTokens()
	{
		StartDespawnToken.Cancel();
		FadeOutToken.Cancel();
		FadeOutOnlyToken.Cancel();
		FadeOutTrailToken.Cancel();
	}
}
