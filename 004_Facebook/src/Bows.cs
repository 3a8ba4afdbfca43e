/*
 * Static queries over the bow list. Bows are laid out in blocks of five per setting, in both
 * BowInfos and the player's BowList, so setting s occupies indices s·5 to s·5+4. The index helpers
 * scan a block for the equipped flag, and CurrentSettingBow uses that absolute index to pick the
 * definition.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bows : ScriptableObjectBase<Bows>
{
	public List<BowInfo> BowInfos;

	public const int BowBySetting = 5;

	public static int CurrentSettingBowIndex
	{
		get
		{
			// Setting 2 scans indices 10 to 14; the last equipped bow in the block wins, and if
			// none is equipped the first index of the block is returned.
			int first = TinyData.Instance.SelectedSetting * BowBySetting;
			int end = (TinyData.Instance.SelectedSetting + 1) * BowBySetting;
			int equipped = first;
			for (int i = first; i < end; i++)
			{
				if (TinyData.Instance.BowList[i].Equipped)
				{
					equipped = i;
				}
			}
			return equipped;
		}
	}

	public static BowInfo CurrentSettingBow
	{
		get
		{
			return ScriptableObjectBase<Bows>.Instance.BowInfos[CurrentSettingBowIndex];
		}
	}

	public static BowInfo BowWithMaxQuantity
	{
		get
		{
			// Starts from index 0 and switches only to a bow with enough XP and a strictly larger
			// normal quantity, so ties keep the earlier bow and index 0 is returned even without
			// enough XP.
			int best = 0;
			for (int i = 0; i < ScriptableObjectBase<Bows>.Instance.BowInfos.Count; i++)
			{
				if (ScriptableObjectBase<Bows>.Instance.BowInfos[i].HasEnoughXP && ScriptableObjectBase<Bows>.Instance.BowInfos[best] < ScriptableObjectBase<Bows>.Instance.BowInfos[i])
				{
					best = i;
				}
			}
			return ScriptableObjectBase<Bows>.Instance.BowInfos[best];
		}
	}

	public static int BowIndexBySetting(int settingType)
	{
		int first = settingType * BowBySetting;
		int end = (settingType + 1) * BowBySetting;
		int equipped = first;
		for (int i = first; i < end; i++)
		{
			if (TinyData.Instance.BowList[i].Equipped)
			{
				equipped = i;
			}
		}
		// Unlike CurrentSettingBowIndex, this returns the position within the block, 0 to 4.
		return equipped - first;
	}

	public static List<BowInfo> GetBowsBySetting(int setting)
	{
		return ScriptableObjectBase<Bows>.Instance.BowInfos.FindAll((BowInfo p) => (int)p.Type == setting);
	}
}
