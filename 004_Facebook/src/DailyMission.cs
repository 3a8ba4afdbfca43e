/*
 * Daily missions: three fixed tasks per UTC day, each counting progress toward a target and paying
 * a premium reward once claimed. DailyMissionManager.CheckValidity replaces the set held on
 * TinyData.Instance once its day has passed. Gameplay events enter through Consume, which forwards
 * to Achievements and then to INTERNAL_Consume. INTERNAL_Consume advances each matching mission
 * and, by recursion, missions for the type's super category. Claim credits the reward to
 * TinyData's PremiumEvent and saves at once.
 */
using System;
using RalroRo.Helpers;
using ProtoBuf;

[global::ProtoBuf.ProtoContract]
public class DailyMission
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int64 Day;

	[global::ProtoBuf.ProtoMember(2)]
	public Mission[] Missions;

	/// <summary>
	/// Day holds the ticks from DateTime.UtcNow at creation, so only calendar dates are compared.
	/// The value is true from the first call on any later UTC day.
	/// </summary>
	public global::System.Boolean NeedNew
	{
		get
		{
			return new global::System.DateTime(this.Day).Date < global::System.DateTime.UtcNow.Date;
		}
	}

	/// <summary>
	/// A null array is invalid, and so is any mission that is null or has Type 0, which is treated
	/// as unset. An empty array passes because the loop never runs.
	/// </summary>
	public global::System.Boolean IsValid
	{
		get
		{
			if (this.Missions == null)
			{
				return false;
			}
			global::System.Int32 i = 0;
			global::System.Int32 count = this.Missions.Length;
			while (i < count)
			{
				if (this.Missions[i] == null || this.Missions[i].Type == 0)
				{
					return false;
				}
				i++;
			}
			return true;
		}
	}
}
[global::ProtoBuf.ProtoContract]
public class Mission
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 Type;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Int32 CompletitionValue;

	[global::ProtoBuf.ProtoMember(3)]
	public global::System.Int32 CurrentValue;

	[global::ProtoBuf.ProtoMember(4)]
	public global::System.Boolean Claimed;

	[global::ProtoBuf.ProtoMember(5)]
	public global::System.Int32 Reward;

	/// <summary>
	/// Progress stops at CompletitionValue, so CurrentValue never overshoots the target through
	/// this method.
	/// </summary>
	public void Increment()
	{
		if (!this.IsComplete)
		{
			this.CurrentValue++;
		}
	}

	public global::System.Boolean IsComplete
	{
		get
		{
			return this.CurrentValue >= this.CompletitionValue;
		}
	}

	/// <summary>
	/// Claimed guards against paying twice: a second call returns before touching PremiumEvent or
	/// saving.
	/// </summary>
	public void Claim()
	{
		if (this.Claimed)
		{
			return;
		}
		this.Claimed = true;
		TinyData.Instance.PremiumEvent += this.Reward;
		TinyData.Save(false);
	}
}
public static class DailyMissionManager
{
	public static void CheckValidity()
	{
		DailyMission dailyMission = TinyData.Instance.DailyMission;
		if (dailyMission.NeedNew)
		{
			DailyMissionManager.CreateNewDailyMission();
		}
	}

	/// <summary>
	/// Builds the day's set in a fixed order: shoot 50, kill goblin 50, complete level 3. Day is
	/// stamped with the current UTC ticks so NeedNew stays false until tomorrow.
	/// </summary>
	public static void CreateNewDailyMission()
	{
		DailyMission dailyMission = new DailyMission();
		dailyMission.Day = global::System.DateTime.UtcNow.Ticks;
		dailyMission.Missions = new Mission[3];
		for (global::System.Int32 i = 0; i < 3; i++)
		{
			Mission mission = new Mission();
			switch (i + 1)
			{
			case 1:
				mission.Type = (global::System.Int32)AchievementCategoryType.Shoot;
				mission.CompletitionValue = 50;
				break;
			case 2:
				mission.Type = (global::System.Int32)AchievementCategoryType.Kill_Goblin;
				mission.CompletitionValue = 50;
				break;
			case 3:
				mission.Type = (global::System.Int32)AchievementCategoryType.Complete_Level;
				mission.CompletitionValue = 3;
				break;
			}
			// Reward is target times the per-unit rate of the MissionData whose ID4 equals the
			// mission type. For example, 50 shots at a RewardPer1 of 2 gives 100.
			mission.Reward = global::System.Convert.ToInt32(mission.CompletitionValue * ScriptableObjectBase<Missions>.Instance.MissionDatas.Find((MissionData p) => p.ID4 == mission.Type).RewardPer1);
			dailyMission.Missions[i] = mission;
		}
		TinyData.Instance.DailyMission = dailyMission;
	}

	/// <summary>
	/// Leaves every mission one step short of its target, so the next matching Consume completes
	/// it.
	/// </summary>
	private static void SetMissionsTo99()
	{
		if (TinyData.Instance.DailyMission == null)
		{
			return;
		}
		global::System.Int32 i = 0;
		global::System.Int32 count = TinyData.Instance.DailyMission.Missions.Length;
		while (i < count)
		{
			TinyData.Instance.DailyMission.Missions[i].CurrentValue = TinyData.Instance.DailyMission.Missions[i].CompletitionValue - 1;
			i++;
		}
	}

	private static void SetMissionsTo100()
	{
		if (TinyData.Instance.DailyMission == null)
		{
			return;
		}
		global::System.Int32 i = 0;
		global::System.Int32 count = TinyData.Instance.DailyMission.Missions.Length;
		while (i < count)
		{
			TinyData.Instance.DailyMission.Missions[i].CurrentValue = TinyData.Instance.DailyMission.Missions[i].CompletitionValue;
			i++;
		}
	}

	/// <summary>
	/// Achievements receive the full value, but daily missions advance by exactly one per call
	/// whatever value is passed.
	/// </summary>
	internal static void Consume(ID4 type, global::System.Int32 value = 1)
	{
		Achievements.Consume(type, value);
		DailyMissionManager.INTERNAL_Consume(type, 1);
	}

	/// <summary>
	/// Each incomplete mission whose type equals the given type is incremented once. Recursion then
	/// walks up the super chain, so one event can advance a specific mission and its
	/// parent-category mission together.
	/// </summary>
	public static void INTERNAL_Consume(ID4 type, global::System.Int32 value = 1)
	{
		Mission[] missions = TinyData.Instance.DailyMission.Missions;
		global::System.Int32 i = 0;
		global::System.Int32 count = missions.Length;
		while (i < count)
		{
			Mission mission = missions[i];
			if ((ID4)mission.Type == type && !mission.IsComplete)
			{
				mission.Increment();
			}
			i++;
		}
		if (type.hasSuper)
		{
			DailyMissionManager.INTERNAL_Consume(type.super, value);
		}
	}
}
