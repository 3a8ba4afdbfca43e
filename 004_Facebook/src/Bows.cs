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
			int num = TinyData.Instance.SelectedSetting * 5;
			int num2 = (TinyData.Instance.SelectedSetting + 1) * 5;
			int num3 = num;
			for (int i = num; i < num2; i++)
			{
				if (TinyData.Instance.BowList[i].Equipped)
				{
					num3 = i;
				}
			}
			return num3;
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
			int num = 0;
			for (int i = 0; i < ScriptableObjectBase<Bows>.Instance.BowInfos.Count; i++)
			{
				if (ScriptableObjectBase<Bows>.Instance.BowInfos[i].HasEnoughXP && ScriptableObjectBase<Bows>.Instance.BowInfos[num] < ScriptableObjectBase<Bows>.Instance.BowInfos[i])
				{
					num = i;
				}
			}
			return ScriptableObjectBase<Bows>.Instance.BowInfos[num];
		}
	}

	public static int BowIndexBySetting(int settingType)
	{
		int num = settingType * 5;
		int num2 = (settingType + 1) * 5;
		int num3 = num;
		for (int i = num; i < num2; i++)
		{
			if (TinyData.Instance.BowList[i].Equipped)
			{
				num3 = i;
			}
		}
		return num3 - num;
	}

	public static List<BowInfo> GetBowsBySetting(int setting)
	{
		return ScriptableObjectBase<Bows>.Instance.BowInfos.FindAll((BowInfo p) => (int)p.Type == setting);
	}
}
