/*
 * Protobuf analytics for one level attempt. LevelStat.GetNew snapshots the level, start time, bow
 * and session when play begins; gameplay then appends kills, arrows, abilities, rewards and
 * refills to its lists. SetEndType closes the record and hands it to TinyAnalytics. Read-only
 * properties derive per-category counts and the duration in seconds from the raw lists and tick
 * times.
 */
using System;
using System.Collections.Generic;
using RalroRo.Helpers;
using ProtoBuf;

/// <summary>
/// Tags 1 and 2 identify the subclass during polymorphic serialization. BaseStat's own member uses
/// 100 and must not reuse an include tag.
/// </summary>
[global::ProtoBuf.ProtoInclude(1, typeof(LevelStat))]
[global::ProtoBuf.ProtoInclude(2, typeof(SpeedUpStat))]
[global::ProtoBuf.ProtoContract]
public class BaseStat
{
	[global::ProtoBuf.ProtoMember(100)]
	public global::System.Int32 SessionID;
}
[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class SpeedUpStat : BaseStat
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Int32 Price;

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Collections.Generic.List<ArrowItemStat> SpeedUpArrows = new global::System.Collections.Generic.List<ArrowItemStat>();
}
[global::System.Serializable]
[global::ProtoBuf.ProtoContract]
public class LevelStat : BaseStat
{
	[global::ProtoBuf.ProtoMember(1)]
	public global::System.Collections.Generic.List<global::System.Int32> EnemiesKilled = new global::System.Collections.Generic.List<global::System.Int32>();

	[global::ProtoBuf.ProtoMember(2)]
	public global::System.Collections.Generic.List<global::ArrowStat> ArrowsStats = new global::System.Collections.Generic.List<global::ArrowStat>();

	[global::ProtoBuf.ProtoMember(3)]
	public global::System.Int32 EndTypeInternal;

	[global::ProtoBuf.ProtoMember(4)]
	public global::System.Collections.Generic.List<LevelReward> RewardStats = new global::System.Collections.Generic.List<LevelReward>();

	[global::ProtoBuf.ProtoMember(5)]
	public global::System.Collections.Generic.List<SpecialAbilityStat> AbilitiesStats = new global::System.Collections.Generic.List<SpecialAbilityStat>();

	[global::ProtoBuf.ProtoMember(6)]
	public global::System.Int32 LevelOrderNumber;

	[global::ProtoBuf.ProtoMember(7)]
	public global::System.Int64 StartTime;

	[global::ProtoBuf.ProtoMember(8)]
	public global::System.Int64 EndTime;

	[global::ProtoBuf.ProtoMember(9)]
	public global::System.Int32 BowID;

	[global::ProtoBuf.ProtoMember(10)]
	public RefillStat Refill;

	[global::ProtoBuf.ProtoMember(11)]
	public global::System.Collections.Generic.List<ArrowItemStat> InGameArrowRefills = new global::System.Collections.Generic.List<ArrowItemStat>();

	[global::ProtoBuf.ProtoMember(12)]
	public global::System.Collections.Generic.List<global::System.Int32> SpecialAbilityRefills = new global::System.Collections.Generic.List<global::System.Int32>();

	[global::ProtoBuf.ProtoMember(13)]
	public global::System.String KillerName;

	/// <summary>
	/// Has no ProtoMember, so it is not serialized; SetEndType sets it to mark the record as
	/// finished.
	/// </summary>
	public global::System.Boolean Saved;

	public static LevelStat GetNew
	{
		get
		{
			return new LevelStat
			{
				LevelOrderNumber = TinyData.GetLevelOrderNumber,
				StartTime = DateHelper.GetCurrentUTCTimeTicks,
				BowID = Bows.CurrentSettingBowIndex,
				SessionID = TinyData.GetCurrentSessionID
			};
		}
	}

	public LevelStat.EndTypeEnum EndType
	{
		get
		{
			return (LevelStat.EndTypeEnum)this.EndTypeInternal;
		}
	}

	public global::System.String GetKillerName
	{
		get
		{
			// Returns "None" for a null or empty name, so analytics never receive an empty value.
			return (!global::System.String.IsNullOrEmpty(this.KillerName)) ? this.KillerName : "None";
		}
	}

	/// <summary>
	/// Arrow type 0 counts as normal and any other as special, so this count plus
	/// SpecialArrowRefillCount always equals InGameArrowRefills.Count.
	/// </summary>
	public global::System.Int32 NormalArrowRefillCount
	{
		get
		{
			global::System.Int32 refills = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.InGameArrowRefills.Count;
			while (i < count)
			{
				if (this.InGameArrowRefills[i].ArrowType == 0)
				{
					refills++;
				}
				i++;
			}
			return refills;
		}
	}

	public global::System.Int32 SpecialArrowRefillCount
	{
		get
		{
			global::System.Int32 refills = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.InGameArrowRefills.Count;
			while (i < count)
			{
				if (this.InGameArrowRefills[i].ArrowType != 0)
				{
					refills++;
				}
				i++;
			}
			return refills;
		}
	}

	/// <summary>
	/// Only AbilityType 0 counts here and only 1 in NonTowerAbilityUsed; any other value is counted
	/// by neither.
	/// </summary>
	public global::System.Int32 TowerAbilityUsed
	{
		get
		{
			global::System.Int32 uses = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.AbilitiesStats.Count;
			while (i < count)
			{
				if (this.AbilitiesStats[i].AbilityType == 0)
				{
					uses++;
				}
				i++;
			}
			return uses;
		}
	}

	public global::System.Int32 NonTowerAbilityUsed
	{
		get
		{
			global::System.Int32 uses = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.AbilitiesStats.Count;
			while (i < count)
			{
				if (this.AbilitiesStats[i].AbilityType == 1)
				{
					uses++;
				}
				i++;
			}
			return uses;
		}
	}

	/// <summary>
	/// SpecialAbilityRefills holds raw ability types, split with the same 0 and 1 rule as the
	/// ability use counts.
	/// </summary>
	public global::System.Int32 TowerAbilityRefills
	{
		get
		{
			global::System.Int32 refills = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.SpecialAbilityRefills.Count;
			while (i < count)
			{
				if (this.SpecialAbilityRefills[i] == 0)
				{
					refills++;
				}
				i++;
			}
			return refills;
		}
	}

	public global::System.Int32 NonTowerAbilityRefills
	{
		get
		{
			global::System.Int32 refills = 0;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.SpecialAbilityRefills.Count;
			while (i < count)
			{
				if (this.SpecialAbilityRefills[i] == 1)
				{
					refills++;
				}
				i++;
			}
			return refills;
		}
	}

	/// <summary>
	/// True as soon as any reward has RewardSourceType 0; the loop stops at the first match.
	/// </summary>
	public global::System.Boolean IsFirstCompletition
	{
		get
		{
			global::System.Boolean result = false;
			global::System.Int32 i = 0;
			global::System.Int32 count = this.RewardStats.Count;
			while (i < count)
			{
				if (this.RewardStats[i].RewardSourceType == 0)
				{
					result = true;
					break;
				}
				i++;
			}
			return result;
		}
	}

	/// <summary>
	/// Ticks are 100 ns, so the float factor 1e-7 turns them into seconds, and Convert rounds to
	/// the nearest integer. For example, 1,234,000,000 ticks gives about 123.4, which becomes 123.
	/// </summary>
	public global::System.Int32 Duration
	{
		get
		{
			return global::System.Convert.ToInt32((this.EndTime - this.StartTime) * 1E-07f);
		}
	}

	/// <summary>
	/// EndTime and Saved are set before tracking, so TinyAnalytics sees a complete record with a
	/// valid Duration.
	/// </summary>
	internal void SetEndType(LevelStat.EndTypeEnum type)
	{
		this.EndTypeInternal = global::System.Convert.ToInt32(type);
		this.EndTime = DateHelper.GetCurrentUTCTimeTicks;
		this.Saved = true;
		TinyAnalytics.TrackLevelFinish(this);
	}

	/// <summary>
	/// Stored as its integer in EndTypeInternal (Win 0 through Menu 4), so reordering members
	/// changes the meaning of saved data.
	/// </summary>
	public enum EndTypeEnum
	{
		Win,
		GameOver,
		Smith,
		Restart,
		Menu
	}
}
