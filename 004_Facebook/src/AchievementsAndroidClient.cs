/*
 * Reports achievement progress to the game service through GameCenterProxy and does nothing unless
 * the player is authenticated. A percentage of 1 or more is sent as 100 under the achievement's
 * GoogleID, and smaller values are only logged. The callback logs whether the report succeeded.
 */
using RalroRo;
using RalroRo.Components;
using UnityEngine;

public class AchievementsAndroidClient : AchievementsFactory
{
	private const bool LogEnabled = true;

	private static void Log(string msg)
	{
		UnityEngine.Debug.Log(msg);
	}

	public void Report(RalroRo.Achievement achievement, float percentage)
	{
		if (!GameCenterProxy.IsAuthenticated)
		{
			return;
		}
		Log(achievement.ID + ": " + percentage);
		if (percentage >= 1f)
		{
			Log((string)achievement.Name + " earned. Starting report!");
			GameCenterProxy.ReportProgress(achievement.PlatformID.GoogleID, 100f, delegate(bool result)
			{
				Log((string)achievement.Name + " status: " + (result ? "Reported achievement" : "Failed to report achievement"));
			});
		}
	}
}
