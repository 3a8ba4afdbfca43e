/*
 * Shows one achievement pop-up at a time and queues the rest in arrival order. SetupGUI fills the
 * shared element, shows Herp and schedules Hide after Duration seconds. Hide starts the hide
 * animation and schedules Check shortly before it ends. Check shows the next queued achievement or
 * clears isActive. Because isActive decides between queueing and showing, it stays true for the
 * whole chain.
 */
using System;
using System.Collections.Generic;
using ActionManagment;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/AchievementNotificationGUI")]
public class AchievementNotificationGUI : RalroRoSingleton<AchievementNotificationGUI>
{
	private List<RalroRo.Achievement> QueuedAchievements = new List<RalroRo.Achievement>();

	public JobCancellationToken CheckToken;

	public JobCancellationToken HideToken;

	public AchievementElementGUI AchievementGUI;

	public HerpElement Herp;

	/// <summary>
	/// Static delegates that cast the state object back to the instance, so each scheduled call
	/// receives the notifier as its argument.
	/// </summary>
	public static Action<object> CheckAction = delegate(object o)
	{
		((AchievementNotificationGUI)o).Check();
	};

	public static Action<object> HideAction = delegate(object o)
	{
		((AchievementNotificationGUI)o).Hide();
	};

	public float Duration;

	private bool isActive;

	private bool hidePending;

	protected Canvas mainCanvas;

	protected Canvas MainCanvas
	{
		get
		{
			if (mainCanvas == null)
			{
				mainCanvas = OverlayCanvas.DefaultCanvas;
			}
			return mainCanvas;
		}
	}

	public static void Show(RalroRo.Achievement achievement)
	{
		Instance.INTERNAL_Show(achievement);
	}

	private void INTERNAL_Show(RalroRo.Achievement achievement)
	{
		if (isActive)
		{
			QueuedAchievements.Add(achievement);
		}
		else
		{
			SetupGUI(achievement);
		}
	}

	private void SetupGUI(RalroRo.Achievement achievement)
	{
		GUIFireWork.PopRandom(2);
		base.cachedTransform.SetParent(MainCanvas.transform, false);
		AchievementGUI.AchievementImage.sprite = achievement.Icon;
		AchievementGUI.AchievementImage.IsGray = false;
		AchievementGUI.AchievementNameText.text = achievement.Name.Value;
		AchievementGUI.AchievementDescriptionText.text = achievement.Description.Value;
		AchievementGUI.AchievementRewardText.text = achievement.Reward.ToStringFast();
		HideToken = ActionManager.CancelableAction(HideAction, this, Duration, true);
		hidePending = true;
		Herp.show();
		isActive = true;
	}

	/// <summary>
	/// Only hides Herp. It leaves the queue, isActive and both pending tokens as they are.
	/// </summary>
	public static void ForceHide()
	{
		RalroRoSingleton<AchievementNotificationGUI>.Instance.Herp.hide();
	}

	private void Hide()
	{
		hidePending = false;
		Herp.hide();
		// Scheduled 0.1 seconds before Herp's animation Duration, so the next pop-up is set up
		// just as the current one finishes hiding.
		CheckToken = ActionManager.CancelableAction(CheckAction, this, Herp.Duration - 0.1f, true);
	}

	private void Check()
	{
		if (QueuedAchievements.Count == 0)
		{
			isActive = false;
			return;
		}
		// Takes from the front of the queue, so achievements appear in the order they were earned.
		RalroRo.Achievement achievement = QueuedAchievements[0];
		QueuedAchievements.RemoveAt(0);
		SetupGUI(achievement);
	}

	/// <summary>
	/// Cancels the pending Hide when the object is disabled and schedules it again when the object
	/// is enabled. CheckToken is left as it is.
	/// </summary>
	public void OnDisable()
	{
		HideToken.Cancel();
	}

	public void OnEnable()
	{
		if (hidePending && !HideToken.isRunning)
		{
			HideToken = ActionManager.CancelableAction(HideAction, this, Duration, true);
		}
	}
}
