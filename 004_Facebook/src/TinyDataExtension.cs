/*
 * Deep-copies TinyData objects member by member, handing nested objects to the extension classes
 * for CompletedLevel, DailyMission, Session, SpeedUpStat, SpecialArrow and Bow. Three entry points
 * share the same copy sequence: one returns a new TinyData, one overwrites an existing instance,
 * and one builds a subtype T. Object lists are rebuilt with each element cloned. The int lists,
 * the string set and the int dictionary are copied by value into new collections. The two arrays
 * are reused or reallocated depending on length, and the other members are assigned directly.
 */
using System.Collections.Generic;
using System;
using protobuf = global::ProtoBuf;

public static class TinyDataExtension
{
/// <summary>
/// Returns a new TinyData and only reads from.
/// </summary>
public static TinyData DeepClone(this TinyData from)
{
	TinyData to = new TinyData();
	to.TimeStamp = from.TimeStamp;
	to.Version = from.Version;
	to.Music = from.Music;
	to.Sound = from.Sound;
	if(from.CompletedLevels == null)
	{
		to.CompletedLevels = null;
	}
	else
	{
		int count = from.CompletedLevels.Count;
		to.CompletedLevels = new List<CompletedLevel>(count);
		for(int i = 0; i < count; i++)
		{
			// Each CompletedLevel is cloned through its extension class; a null element is added
			// as null, so indexes match the source.
			to.CompletedLevels.Add(from.CompletedLevels[i] == null ? null : CompletedLevelExtension.DeepClone(from.CompletedLevels[i]));
		}
	}
	to.CurrentGameVersion = from.CurrentGameVersion;
	to.SelectedSetting = from.SelectedSetting;
	to.SelectedLevel = from.SelectedLevel;
	if(from.TutorialSeen == null)
	{
		to.TutorialSeen = null;
	}
	else
	{
		// TutorialSeen holds ints, so the list constructor's copy is already independent of the
		// source list.
		to.TutorialSeen = new List<int>(from.TutorialSeen);
	}
	// TutorialsSeen is a separate member from the TutorialSeen list above and is assigned
	// directly.
	to.TutorialsSeen = from.TutorialsSeen;
	to.Gold = from.Gold;
	to.Premium = from.Premium;
	to.XP = from.XP;
	to.BloodMode = from.BloodMode;
	to.Parallax = from.Parallax;
	to.TargetFocus = from.TargetFocus;
	to.Sensitivity = from.Sensitivity;
	to.Curve = from.Curve;
	// When the source DailyMission is null nothing is assigned, so the new object keeps the value
	// its constructor gives.
	if(from.DailyMission != null)
	{
		to.DailyMission = DailyMissionExtension.DeepClone(from.DailyMission);

	}
	if(from.CompletedAchievements == null)
	{
		to.CompletedAchievements = null;
	}
	else
	{
		// The new set holds the same strings and uses the default string comparer. Adding to or
		// removing from one set does not change the other.
		to.CompletedAchievements = new HashSet<string>(from.CompletedAchievements);
	}
	if(from.AchievementTypeCount == null)
	{
		to.AchievementTypeCount = null;
	}
	else
	{
		// Copies every key/value pair; since keys and values are ints, no further cloning is
		// needed.
		to.AchievementTypeCount = new Dictionary<int, int>(from.AchievementTypeCount);
	}
	to.UserID = from.UserID;
	to.AdDisabled = from.AdDisabled;
	to.AdCounter = from.AdCounter;
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.SessionID = from.SessionID;
	if(from.Sessions == null)
	{
		to.Sessions = null;
	}
	else
	{
		int count = from.Sessions.Count;
		to.Sessions = new List<Session>(count);
		for(int i = 0; i < count; i++)
		{
			// Each Session is cloned through SessionExtension, and null sessions stay null at the
			// same position.
			to.Sessions.Add(from.Sessions[i] == null ? null : SessionExtension.DeepClone(from.Sessions[i]));
		}
	}
	if(from.SpeedUpStats == null)
	{
		to.SpeedUpStats = null;
	}
	else
	{
		int count = from.SpeedUpStats.Count;
		to.SpeedUpStats = new List<SpeedUpStat>(count);
		for(int i = 0; i < count; i++)
		{
			// Each SpeedUpStat goes through SpeedUpStatExtension.DeepClone, which in turn rebuilds
			// its SpeedUpArrows list with cloned entries.
			to.SpeedUpStats.Add(from.SpeedUpStats[i] == null ? null : SpeedUpStatExtension.DeepClone(from.SpeedUpStats[i]));
		}
	}
	to.GCAutoSignIn = from.GCAutoSignIn;
	to.InvertControl = from.InvertControl;
	to.PurchaseID = from.PurchaseID;
	to.BalanceModifier = from.BalanceModifier;
	to.SmithLevel = from.SmithLevel;
	if(from.SmithJobs == null)
	{
		to.SmithJobs = null;
	}
	else
	{
		int count = from.SmithJobs.Count;
		// SmithJobs and Arrows both hold SpecialArrow but are cloned in separate loops. Each entry
		// is passed to SpecialArrowExtension.DeepClone on its own, even if the same object appears
		// in both lists.
		to.SmithJobs = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.SmithJobs.Add(from.SmithJobs[i] == null ? null : SpecialArrowExtension.DeepClone(from.SmithJobs[i]));
		}
	}
	if(from.Arrows == null)
	{
		to.Arrows = null;
	}
	else
	{
		int count = from.Arrows.Count;
		to.Arrows = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.Arrows.Add(from.Arrows[i] == null ? null : SpecialArrowExtension.DeepClone(from.Arrows[i]));
		}
	}
	if(from.SelectedArrows == null)
	{
		to.SelectedArrows = null;
	}
	else if(from.SelectedArrows.Length == 0)
	{
		to.SelectedArrows = new int[0];
	}
	else
	{	int count = from.SelectedArrows.Length;
		// The existing target array is kept only if its length equals the source's. For a new
		// TinyData, that depends on what the constructor allocates.
		if(to.SelectedArrows == null || to.SelectedArrows.Length != count)
		{
			to.SelectedArrows = new int[count];
		}
		// Arrays under 36 elements take the loop and longer ones take Array.Copy. For example, 3
		// selected entries go through the loop and 36 through Array.Copy, and the resulting values
		// are identical.
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.SelectedArrows[i] = from.SelectedArrows[i];
			}
		}
		else
		{
			Array.Copy(from.SelectedArrows, to.SelectedArrows, count);
		}
	}
	if(from.BowList == null)
	{
		to.BowList = null;
	}
	else if(from.BowList.Length == 0)
	{
		// An empty source gives a fresh zero-length array rather than sharing the source's.
		to.BowList = new Bow[0];
	}
	else
	{	int count = from.BowList.Length;
		if(to.BowList == null || to.BowList.Length != count)
		{
			// A newly allocated array starts with every slot null.
			to.BowList = new Bow[count];
		}
		for(int i = 0; i < count; i++)
		{
			// Null source slots are skipped rather than written. In a newly allocated array, a
			// source of [bow, null, bow] yields [copy, null, copy].
			if(from.BowList[i] != null)
			{
				to.BowList[i] = BowExtension.DeepClone(from.BowList[i]);
			}
		}
	}
	return to;
}

/// <summary>
/// Overwrites the members of to in the same order. Lists, the set and the dictionary are replaced
/// by new ones, while SelectedArrows and BowList arrays of matching length are reused and written
/// in place.
/// </summary>
public static void DeepClone(this TinyData from, TinyData to)
{
	to.TimeStamp = from.TimeStamp;
	to.Version = from.Version;
	to.Music = from.Music;
	to.Sound = from.Sound;
	if(from.CompletedLevels == null)
	{
		to.CompletedLevels = null;
	}
	else
	{
		int count = from.CompletedLevels.Count;
		to.CompletedLevels = new List<CompletedLevel>(count);
		for(int i = 0; i < count; i++)
		{
			to.CompletedLevels.Add(from.CompletedLevels[i] == null ? null : CompletedLevelExtension.DeepClone(from.CompletedLevels[i]));
		}
	}
	to.CurrentGameVersion = from.CurrentGameVersion;
	to.SelectedSetting = from.SelectedSetting;
	to.SelectedLevel = from.SelectedLevel;
	if(from.TutorialSeen == null)
	{
		to.TutorialSeen = null;
	}
	else
	{
		to.TutorialSeen = new List<int>(from.TutorialSeen);
	}
	to.TutorialsSeen = from.TutorialsSeen;
	to.Gold = from.Gold;
	to.Premium = from.Premium;
	to.XP = from.XP;
	to.BloodMode = from.BloodMode;
	to.Parallax = from.Parallax;
	to.TargetFocus = from.TargetFocus;
	to.Sensitivity = from.Sensitivity;
	to.Curve = from.Curve;
	if(from.DailyMission != null)
	{
		to.DailyMission = DailyMissionExtension.DeepClone(from.DailyMission);

	}
	if(from.CompletedAchievements == null)
	{
		to.CompletedAchievements = null;
	}
	else
	{
		to.CompletedAchievements = new HashSet<string>(from.CompletedAchievements);
	}
	if(from.AchievementTypeCount == null)
	{
		to.AchievementTypeCount = null;
	}
	else
	{
		to.AchievementTypeCount = new Dictionary<int, int>(from.AchievementTypeCount);
	}
	to.UserID = from.UserID;
	to.AdDisabled = from.AdDisabled;
	to.AdCounter = from.AdCounter;
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.SessionID = from.SessionID;
	if(from.Sessions == null)
	{
		to.Sessions = null;
	}
	else
	{
		int count = from.Sessions.Count;
		to.Sessions = new List<Session>(count);
		for(int i = 0; i < count; i++)
		{
			to.Sessions.Add(from.Sessions[i] == null ? null : SessionExtension.DeepClone(from.Sessions[i]));
		}
	}
	if(from.SpeedUpStats == null)
	{
		to.SpeedUpStats = null;
	}
	else
	{
		int count = from.SpeedUpStats.Count;
		to.SpeedUpStats = new List<SpeedUpStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.SpeedUpStats.Add(from.SpeedUpStats[i] == null ? null : SpeedUpStatExtension.DeepClone(from.SpeedUpStats[i]));
		}
	}
	to.GCAutoSignIn = from.GCAutoSignIn;
	to.InvertControl = from.InvertControl;
	to.PurchaseID = from.PurchaseID;
	to.BalanceModifier = from.BalanceModifier;
	to.SmithLevel = from.SmithLevel;
	if(from.SmithJobs == null)
	{
		to.SmithJobs = null;
	}
	else
	{
		int count = from.SmithJobs.Count;
		to.SmithJobs = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.SmithJobs.Add(from.SmithJobs[i] == null ? null : SpecialArrowExtension.DeepClone(from.SmithJobs[i]));
		}
	}
	if(from.Arrows == null)
	{
		to.Arrows = null;
	}
	else
	{
		int count = from.Arrows.Count;
		to.Arrows = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.Arrows.Add(from.Arrows[i] == null ? null : SpecialArrowExtension.DeepClone(from.Arrows[i]));
		}
	}
	if(from.SelectedArrows == null)
	{
		to.SelectedArrows = null;
	}
	else if(from.SelectedArrows.Length == 0)
	{
		to.SelectedArrows = new int[0];
	}
	else
	{	int count = from.SelectedArrows.Length;
		// The target array is reused only when it has exactly count elements. A target array of 5
		// receiving 3 values is replaced, not partially overwritten.
		if(to.SelectedArrows == null || to.SelectedArrows.Length != count)
		{
			to.SelectedArrows = new int[count];
		}
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.SelectedArrows[i] = from.SelectedArrows[i];
			}
		}
		else
		{
			Array.Copy(from.SelectedArrows, to.SelectedArrows, count);
		}
	}
	if(from.BowList == null)
	{
		to.BowList = null;
	}
	else if(from.BowList.Length == 0)
	{
		to.BowList = new Bow[0];
	}
	else
	{	int count = from.BowList.Length;
		if(to.BowList == null || to.BowList.Length != count)
		{
			to.BowList = new Bow[count];
		}
		for(int i = 0; i < count; i++)
		{
			if(from.BowList[i] != null)
			{
				to.BowList[i] = BowExtension.DeepClone(from.BowList[i]);
			}
		}
	}
}

/// <summary>
/// Creates a T and copies only the TinyData members, in the same sequence as the other two methods;
/// members declared on T keep T's defaults.
/// </summary>
public static T Cast<T>(this TinyData from) where T : TinyData, new()
{
	T to = new T();
	to.TimeStamp = from.TimeStamp;
	to.Version = from.Version;
	to.Music = from.Music;
	to.Sound = from.Sound;
	if(from.CompletedLevels == null)
	{
		to.CompletedLevels = null;
	}
	else
	{
		int count = from.CompletedLevels.Count;
		to.CompletedLevels = new List<CompletedLevel>(count);
		for(int i = 0; i < count; i++)
		{
			to.CompletedLevels.Add(from.CompletedLevels[i] == null ? null : CompletedLevelExtension.DeepClone(from.CompletedLevels[i]));
		}
	}
	to.CurrentGameVersion = from.CurrentGameVersion;
	to.SelectedSetting = from.SelectedSetting;
	to.SelectedLevel = from.SelectedLevel;
	if(from.TutorialSeen == null)
	{
		to.TutorialSeen = null;
	}
	else
	{
		to.TutorialSeen = new List<int>(from.TutorialSeen);
	}
	to.TutorialsSeen = from.TutorialsSeen;
	to.Gold = from.Gold;
	to.Premium = from.Premium;
	to.XP = from.XP;
	to.BloodMode = from.BloodMode;
	to.Parallax = from.Parallax;
	to.TargetFocus = from.TargetFocus;
	to.Sensitivity = from.Sensitivity;
	to.Curve = from.Curve;
	if(from.DailyMission != null)
	{
		to.DailyMission = DailyMissionExtension.DeepClone(from.DailyMission);

	}
	if(from.CompletedAchievements == null)
	{
		to.CompletedAchievements = null;
	}
	else
	{
		to.CompletedAchievements = new HashSet<string>(from.CompletedAchievements);
	}
	if(from.AchievementTypeCount == null)
	{
		to.AchievementTypeCount = null;
	}
	else
	{
		to.AchievementTypeCount = new Dictionary<int, int>(from.AchievementTypeCount);
	}
	to.UserID = from.UserID;
	to.AdDisabled = from.AdDisabled;
	to.AdCounter = from.AdCounter;
	to.LevelOrderNumber = from.LevelOrderNumber;
	to.SessionID = from.SessionID;
	if(from.Sessions == null)
	{
		to.Sessions = null;
	}
	else
	{
		int count = from.Sessions.Count;
		to.Sessions = new List<Session>(count);
		for(int i = 0; i < count; i++)
		{
			to.Sessions.Add(from.Sessions[i] == null ? null : SessionExtension.DeepClone(from.Sessions[i]));
		}
	}
	if(from.SpeedUpStats == null)
	{
		to.SpeedUpStats = null;
	}
	else
	{
		int count = from.SpeedUpStats.Count;
		// Capacity equals the source count, so 2 entries fill a list of capacity 2 without
		// regrowth.
		to.SpeedUpStats = new List<SpeedUpStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.SpeedUpStats.Add(from.SpeedUpStats[i] == null ? null : SpeedUpStatExtension.DeepClone(from.SpeedUpStats[i]));
		}
	}
	to.GCAutoSignIn = from.GCAutoSignIn;
	to.InvertControl = from.InvertControl;
	to.PurchaseID = from.PurchaseID;
	to.BalanceModifier = from.BalanceModifier;
	to.SmithLevel = from.SmithLevel;
	if(from.SmithJobs == null)
	{
		to.SmithJobs = null;
	}
	else
	{
		int count = from.SmithJobs.Count;
		to.SmithJobs = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.SmithJobs.Add(from.SmithJobs[i] == null ? null : SpecialArrowExtension.DeepClone(from.SmithJobs[i]));
		}
	}
	if(from.Arrows == null)
	{
		to.Arrows = null;
	}
	else
	{
		int count = from.Arrows.Count;
		to.Arrows = new List<SpecialArrow>(count);
		for(int i = 0; i < count; i++)
		{
			to.Arrows.Add(from.Arrows[i] == null ? null : SpecialArrowExtension.DeepClone(from.Arrows[i]));
		}
	}
	if(from.SelectedArrows == null)
	{
		to.SelectedArrows = null;
	}
	else if(from.SelectedArrows.Length == 0)
	{
		to.SelectedArrows = new int[0];
	}
	else
	{	int count = from.SelectedArrows.Length;
		if(to.SelectedArrows == null || to.SelectedArrows.Length != count)
		{
			to.SelectedArrows = new int[count];
		}
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.SelectedArrows[i] = from.SelectedArrows[i];
			}
		}
		else
		{
			Array.Copy(from.SelectedArrows, to.SelectedArrows, count);
		}
	}
	if(from.BowList == null)
	{
		to.BowList = null;
	}
	else if(from.BowList.Length == 0)
	{
		to.BowList = new Bow[0];
	}
	else
	{	int count = from.BowList.Length;
		if(to.BowList == null || to.BowList.Length != count)
		{
			to.BowList = new Bow[count];
		}
		for(int i = 0; i < count; i++)
		{
			if(from.BowList[i] != null)
			{
				to.BowList[i] = BowExtension.DeepClone(from.BowList[i]);
			}
		}
	}
	// Returned as T, so callers receive the subtype without a further cast.
	return to;
}
} // TinyDataExtension
