/*
 * Counts category events and completes achievements. Consume adds to a category's running total.
 * It then reports and rewards each achievement of exactly that category whose CheckCompletition
 * returns true, and repeats for the parent category. One event therefore also counts toward every
 * broader category above it.
 */
using System;
using System.Collections.Generic;
using RalroRo;

public class Achievements : ScriptableObjectBase<Achievements>
{
	public List<RalroRo.Achievement> AchievementList = new List<RalroRo.Achievement>();

	private static readonly AchievementsFactory factory = new AchievementsAndroidClient();

	public static void Init()
	{
		ScriptableObjectBase<Achievements>.instance = ScriptableObjectBase<Achievements>.Instance;
	}

	public static bool Contains(string ID)
	{
		return RalroRo.Achievement.CompletedAchievements.Contains(ID);
	}

	/// <summary>
	/// Example: Consume(Kill_Goblin_Mage, 2) adds 2 to that category, starting from 0 if there is
	/// no entry yet. It then calls Consume(Kill_Goblin, 2) and Consume(Kill, 2) while hasSuper
	/// holds.
	/// </summary>
	public static void Consume(ID4 from, int value = 1)
	{
		if (!RalroRo.Achievement.AchievementTypeCount.ContainsKey((int)from))
		{
			RalroRo.Achievement.AchievementTypeCount.Add((int)from, 0);
		}
		RalroRo.Achievement.AchievementTypeCount[(int)from] += value;
		for (int i = 0; i < ScriptableObjectBase<Achievements>.Instance.AchievementList.Count; i++)
		{
			RalroRo.Achievement achievement = ScriptableObjectBase<Achievements>.Instance.AchievementList[i];
			if ((ID4)achievement.ID4 == from && achievement.CheckCompletition())
			{
				// Completition scaled by 100 is passed as the percentage.
				factory.Report(achievement, achievement.Completition * 100f);
				OnFinishAchievement(achievement);
			}
		}
		if (from.hasSuper)
		{
			Consume(from.super, value);
		}
	}

	/// <summary>
	/// The reward is added to PremiumEvent and saved at once, once for each completed achievement.
	/// </summary>
	private static void OnFinishAchievement(RalroRo.Achievement achievement)
	{
		AchievementNotificationGUI.Show(achievement);
		TinyData.Instance.PremiumEvent += achievement.Reward;
		TinyData.Save(false);
	}
}
