/*
 * Serializable definition of one bow: the setting it belongs to, slot count, arrow quantities,
 * unlock level, XP and draw force. It also gives purchase checks against the player's XP and gold
 * and an ordering by normal arrow quantity.
 */
using System;

[Serializable]
public class BowInfo : Item
{
	public LevelSettingTypeEnum Type;

	public int SlotCount;

	public int NormalArrowQuantity;

	public int SpecialArrowQuantity;

	public int Day;

	public int LevelRequired;

	public int XPRequired;

	public float Force;

	public LanguageKey ForceText;

	public int GetQuantityByArrowType(int type)
	{
		// Arrow type value 0 uses the normal quantity and any other type uses the special one.
		return (Arrows.GetCachedInfo(type).Type != 0) ? SpecialArrowQuantity : NormalArrowQuantity;
	}

	public bool IsValidForCurrentSetting
	{
		get
		{
			return (int)Type == TinyData.Instance.SelectedSetting;
		}
	}

	public int LevelRequirement
	{
		get
		{
			return LevelRequired;
		}
	}

	public string LevelRequirementString
	{
		get
		{
			return (LevelRequirement + 1).ToStringFast();
		}
	}

	public bool CanBeBought
	{
		get
		{
			return HasEnoughXP && HasEnoughGold;
		}
	}

	public bool HasEnoughXP
	{
		get
		{
			return TinyData.Instance.XP >= XPRequired;
		}
	}

	public bool HasEnoughGold
	{
		get
		{
			// Gold must be strictly greater than the price, so gold equal to the price is not
			// enough.
			return TinyData.Instance.Gold > Price;
		}
	}

	public override string ToString()
	{
		return string.Format("Type: {0}, Day: {1}, Level: {2}, Quant: {3}/{4}", Type, Day, LevelRequirementString, NormalArrowQuantity, SpecialArrowQuantity);
	}

	/// <summary>
	/// Bows are ordered only by NormalArrowQuantity; the special quantity plays no part.
	/// </summary>
	public static bool operator <(BowInfo left, BowInfo right)
	{
		return left.NormalArrowQuantity < right.NormalArrowQuantity;
	}

	public static bool operator >(BowInfo left, BowInfo right)
	{
		return left.NormalArrowQuantity > right.NormalArrowQuantity;
	}
}
