/*
 * Logs each achievement report without sending it anywhere. Rescape only logs, and
 * GenerateFilesGUI does nothing.
 */
using UnityEngine;

public class AchievementsDummyClient : AchievementsFactory
{
	public void Report(RalroRo.Achievement achievement, float percentage)
	{
		UnityEngine.Debug.Log("Dummy - Achievement report: " + achievement.ID + " Percentage: " + percentage);
	}

	public void Rescape()
	{
		UnityEngine.Debug.Log("Dummy - Rescape");
	}

	public void GenerateFilesGUI()
	{
	}
}
