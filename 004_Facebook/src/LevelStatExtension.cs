/*
 * Deep-copies LevelStat records, handing each nested element to the extension class for ArrowStat,
 * LevelReward, SpecialAbilityStat, ArrowItemStat or RefillStat. A new-instance method, an
 * overwrite-into-target method and a subtype-building Cast method run the same sequence of copies.
 * Object lists are rebuilt with capacity equal to the source count, and a null element stays null
 * at the same index. Int lists are copied by value, and the remaining members are assigned
 * directly.
 */
using System.Collections.Generic;
using protobuf = global::ProtoBuf;

public static class LevelStatExtension
{
/// <summary>
/// Returns a new LevelStat built from from; the source is only read.
/// </summary>
public static LevelStat DeepClone(this LevelStat from)
{
	LevelStat to = new LevelStat();
	if(from.EnemiesKilled == null)
	{
		to.EnemiesKilled = null;
	}
	else
	{
		to.EnemiesKilled = new List<int>(from.EnemiesKilled);
	}
	if(from.ArrowsStats == null)
	{
		to.ArrowsStats = null;
	}
	else
	{
		int count = from.ArrowsStats.Count;
		// Capacity is preset to count, so the Add calls fill the list without regrowing. For 3
		// source entries the copy holds 3 entries in the same order.
		to.ArrowsStats = new List<ArrowStat>(count);
		for(int i = 0; i < count; i++)
		{
			// A null entry is added as null rather than cloned, which keeps later entries at their
			// original indexes.
			to.ArrowsStats.Add(from.ArrowsStats[i] == null ? null : ArrowStatExtension.DeepClone(from.ArrowsStats[i]));
		}
	}
	to.EndTypeInternal = from.EndTypeInternal;
	if(from.RewardStats == null)
	{
		to.RewardStats = null;
	}
	else
	{
		// Each LevelReward goes through LevelRewardExtension.DeepClone, so reward entries are not
		// shared by reference with the source list.
		int count = from.RewardStats.Count;
		to.RewardStats = new List<LevelReward>(count);
		for(int i = 0; i < count; i++)
		{
			to.RewardStats.Add(from.RewardStats[i] == null ? null : LevelRewardExtension.DeepClone(from.RewardStats[i]));
		}
	}
	if(from.AbilitiesStats == null)
	{
		to.AbilitiesStats = null;
	}
	else
	{
		int count = from.AbilitiesStats.Count;
		to.AbilitiesStats = new List<SpecialAbilityStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.AbilitiesStats.Add(from.AbilitiesStats[i] == null ? null : SpecialAbilityStatExtension.DeepClone(from.AbilitiesStats[i]));
		}
	}
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.StartTime = from.StartTime;
	to.EndTime = from.EndTime;
	to.BowID = from.BowID;
	// When the source Refill is null nothing is assigned, so the copy keeps whatever Refill the
	// LevelStat constructor sets.
	if(from.Refill != null)
	{
		to.Refill = RefillStatExtension.DeepClone(from.Refill);
	}
	if(from.InGameArrowRefills == null)
	{
		to.InGameArrowRefills = null;
	}
	else
	{
		int count = from.InGameArrowRefills.Count;
		to.InGameArrowRefills = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.InGameArrowRefills.Add(from.InGameArrowRefills[i] == null ? null : ArrowItemStatExtension.DeepClone(from.InGameArrowRefills[i]));
		}
	}
	if(from.SpecialAbilityRefills == null)
	{
		to.SpecialAbilityRefills = null;
	}
	else
	{
		// SpecialAbilityRefills holds ints, so copying the list by value is enough for
		// independence.
		to.SpecialAbilityRefills = new List<int>(from.SpecialAbilityRefills);
	}
	// KillerName, Saved and SessionID are assigned directly, without cloning.
	to.KillerName = from.KillerName;
	to.Saved = from.Saved;
	to.SessionID = from.SessionID;
	return to;
}

/// <summary>
/// Replaces every list on to with a new one, so the target no longer refers to the lists it held
/// before. Scalar members are overwritten.
/// </summary>
public static void DeepClone(this LevelStat from, LevelStat to)
{
	if(from.EnemiesKilled == null)
	{
		to.EnemiesKilled = null;
	}
	else
	{
		to.EnemiesKilled = new List<int>(from.EnemiesKilled);
	}
	// When the source list is null the target's list is set to null as well, so an existing target
	// list does not survive.
	if(from.ArrowsStats == null)
	{
		to.ArrowsStats = null;
	}
	else
	{
		int count = from.ArrowsStats.Count;
		to.ArrowsStats = new List<ArrowStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.ArrowsStats.Add(from.ArrowsStats[i] == null ? null : ArrowStatExtension.DeepClone(from.ArrowsStats[i]));
		}
	}
	to.EndTypeInternal = from.EndTypeInternal;
	if(from.RewardStats == null)
	{
		to.RewardStats = null;
	}
	else
	{
		int count = from.RewardStats.Count;
		to.RewardStats = new List<LevelReward>(count);
		for(int i = 0; i < count; i++)
		{
			to.RewardStats.Add(from.RewardStats[i] == null ? null : LevelRewardExtension.DeepClone(from.RewardStats[i]));
		}
	}
	if(from.AbilitiesStats == null)
	{
		to.AbilitiesStats = null;
	}
	else
	{
		int count = from.AbilitiesStats.Count;
		to.AbilitiesStats = new List<SpecialAbilityStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.AbilitiesStats.Add(from.AbilitiesStats[i] == null ? null : SpecialAbilityStatExtension.DeepClone(from.AbilitiesStats[i]));
		}
	}
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.StartTime = from.StartTime;
	to.EndTime = from.EndTime;
	to.BowID = from.BowID;
	if(from.Refill != null)
	{
		to.Refill = RefillStatExtension.DeepClone(from.Refill);
	}
	else
	{
		// Here a null source Refill is written through as null, so an existing Refill on the
		// target is cleared. The other two methods leave the constructor's value instead.
		to.Refill = null;
	}
	if(from.InGameArrowRefills == null)
	{
		to.InGameArrowRefills = null;
	}
	else
	{
		int count = from.InGameArrowRefills.Count;
		to.InGameArrowRefills = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.InGameArrowRefills.Add(from.InGameArrowRefills[i] == null ? null : ArrowItemStatExtension.DeepClone(from.InGameArrowRefills[i]));
		}
	}
	if(from.SpecialAbilityRefills == null)
	{
		to.SpecialAbilityRefills = null;
	}
	else
	{
		to.SpecialAbilityRefills = new List<int>(from.SpecialAbilityRefills);
	}
	to.KillerName = from.KillerName;
	to.Saved = from.Saved;
	to.SessionID = from.SessionID;
}

/// <summary>
/// Builds a T and copies only the LevelStat members. A null source Refill leaves T's constructor
/// value in place, and members T adds keep their defaults.
/// </summary>
public static T Cast<T>(this LevelStat from) where T : LevelStat, new()
{
	T to = new T();
	if(from.EnemiesKilled == null)
	{
		to.EnemiesKilled = null;
	}
	else
	{
		to.EnemiesKilled = new List<int>(from.EnemiesKilled);
	}
	if(from.ArrowsStats == null)
	{
		to.ArrowsStats = null;
	}
	else
	{
		int count = from.ArrowsStats.Count;
		to.ArrowsStats = new List<ArrowStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.ArrowsStats.Add(from.ArrowsStats[i] == null ? null : ArrowStatExtension.DeepClone(from.ArrowsStats[i]));
		}
	}
	to.EndTypeInternal = from.EndTypeInternal;
	if(from.RewardStats == null)
	{
		to.RewardStats = null;
	}
	else
	{
		int count = from.RewardStats.Count;
		to.RewardStats = new List<LevelReward>(count);
		for(int i = 0; i < count; i++)
		{
			to.RewardStats.Add(from.RewardStats[i] == null ? null : LevelRewardExtension.DeepClone(from.RewardStats[i]));
		}
	}
	if(from.AbilitiesStats == null)
	{
		to.AbilitiesStats = null;
	}
	else
	{
		int count = from.AbilitiesStats.Count;
		to.AbilitiesStats = new List<SpecialAbilityStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.AbilitiesStats.Add(from.AbilitiesStats[i] == null ? null : SpecialAbilityStatExtension.DeepClone(from.AbilitiesStats[i]));
		}
	}
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.StartTime = from.StartTime;
	to.EndTime = from.EndTime;
	to.BowID = from.BowID;
	if(from.Refill != null)
	{
		to.Refill = RefillStatExtension.DeepClone(from.Refill);

	}
	if(from.InGameArrowRefills == null)
	{
		to.InGameArrowRefills = null;
	}
	else
	{
		int count = from.InGameArrowRefills.Count;
		to.InGameArrowRefills = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.InGameArrowRefills.Add(from.InGameArrowRefills[i] == null ? null : ArrowItemStatExtension.DeepClone(from.InGameArrowRefills[i]));
		}
	}
	if(from.SpecialAbilityRefills == null)
	{
		to.SpecialAbilityRefills = null;
	}
	else
	{
		to.SpecialAbilityRefills = new List<int>(from.SpecialAbilityRefills);
	}
	to.KillerName = from.KillerName;
	to.Saved = from.Saved;
	to.SessionID = from.SessionID;
	return to;
}
} // LevelStatExtension
