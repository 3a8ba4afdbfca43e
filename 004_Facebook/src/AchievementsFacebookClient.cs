/*
 * Logs each achievement report with its ID and percentage and sends nothing. The static
 * constructor fills AchivementsURL with a request format string that has two placeholders.
 */
using RalroRo;
using UnityEngine;

public class AchievementsFacebookClient : AchievementsFactory
{
	private static string AchivementsURL;

	static AchievementsFacebookClient()
	{
		AchivementsURL = "https://graph.facebook.com/v2.2/{0}/achievements?access_token={1}&format=json&method=get&pretty=1&suppress_http_code=1";
	}

	public void Report(RalroRo.Achievement achievement, float percentage)
	{
		UnityEngine.Debug.Log("Achievement post: " + achievement.ID + " Percentage: " + percentage);
	}
}
