/*
 * Flies a star from where it stands to its Target. ActionManager drives MoveStar with 0..1
 * progress over the given time and then calls OnEnd. OnEnd snaps the star to the target at full
 * size, parents it there, turns on Effect and runs the finish callback. ForceFinish completes a
 * flight at once, and disabling cancels it.
 */
using RalroRo;
using ActionManagment;
using System;

using UnityEngine;

public class VictoryStarGUI : BaseBehaviour
{
	private static Action<object, float> MoveStarAction = delegate(object o, float f)
	{
		((VictoryStarGUI)o).MoveStar(f);
	};

	private static Action<object> OnEndAction = delegate(object o)
	{
		((VictoryStarGUI)o).OnEnd();
	};

	private const float START_SCALE_VALUE = 1.25f;

	private const float END_SCALE_VALUE = 2.25f;

	/// <summary>
	/// The star grows from 1.25 to 2.25 times its size while flying.
	/// </summary>
	private static Vector3 startScale = new Vector3(START_SCALE_VALUE, START_SCALE_VALUE, START_SCALE_VALUE);

	private static Vector3 endScale = new Vector3(END_SCALE_VALUE, END_SCALE_VALUE, END_SCALE_VALUE);

	private JobCancellationToken MoveStarToken;

	public Transform Target;

	public GameObject Effect;

	private Vector3 startPosition;

	private Vector3 endPosition;

	private bool isFinished;

	private Action finishAction;

	public void Reparent()
	{
		// Moves the star under the victory panel root. StartMove reads world positions, so the
		// flight starts from where the star sits on screen.
		this.cachedTransform.SetParent(RalroRoSingleton<VictoryGUI>.Instance.cachedTransform);
	}

	public void StartMove(float delay, Action action = null)
	{
		this.isFinished = false;
		this.startPosition = this.cachedTransform.position;
		this.endPosition = this.Target.position;
		this.finishAction = action;
		// The token lets ForceFinish and OnDisable stop the pending flight.
		this.MoveStarToken = ActionManager.CancelableAction(VictoryStarGUI.MoveStarAction, VictoryStarGUI.OnEndAction, this, delay, true);
	}

	private void MoveStar(float f)
	{
		// The flight lerps toward the Target's live position each step, so it still lands
		// correctly if the target moves.
		this.cachedTransform.position = Vector3.Lerp(this.startPosition, this.Target.position, f);
		this.cachedTransform.localScale = Vector3.Lerp(VictoryStarGUI.startScale, VictoryStarGUI.endScale, f);
	}

	public void OnEnd()
	{
		this.isFinished = true;
		this.cachedTransform.position = this.Target.position;
		this.cachedTransform.localScale = VictoryStarGUI.endScale;
		// Parenting the star to the target keeps it attached to the target after landing.
		this.cachedTransform.SetParent(this.Target);
		this.Effect.SetActive(true);
		if (this.finishAction != null)
		{
			this.finishAction();
		}
	}

	public void ForceFinish()
	{
		// isFinished stops OnEnd from running twice, which would call the finish callback again.
		// The flight is cancelled first so it does not finish on its own later.
		if (!this.isFinished)
		{
			this.MoveStarToken.Cancel();
			this.OnEnd();
		}
	}

	private void OnDisable()
	{
		this.MoveStarToken.Cancel();
	}
}
