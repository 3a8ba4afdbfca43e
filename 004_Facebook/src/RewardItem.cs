/*
 * A chest reward item serialized with protobuf-net. Prepare turns the configured amounts into a
 * concrete Reward for the current level and chest kind. CanUse decides whether the reward fits a
 * rewarded or a normal chest in the current game state, and CanUseInAction covers only the refill
 * types used during play. ChestType and AdditionalField carry no ProtoMember, so protobuf-net does
 * not serialize them.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
[System.Serializable]
public class RewardItem : Item
{
    [ProtoMember(1)]
    public LanguageKey TopText;

    [ProtoMember(2)]
    public LanguageKey MiddleText;

    [ProtoMember(3)]
    public LanguageKey BottomText;

    [ProtoMember(4)]
    public bool RewardBasedOnLevel;

    [ProtoMember(5)]
    public int BaseAmount;

    [ProtoMember(6)]
    public int AmountPerLevel;

    public ChestTypeEnum ChestType { get; set; }

    public int AdditionalField { get; set; }

    /// <summary>
    /// The steps run in order, and later ones overwrite or scale Reward. The level-based amount
    /// comes first, then the XP, Storage or RandomArrow rule replaces it or halves it, and a
    /// non-rewarded chest finally scales it by the percentage in the settings.
    /// </summary>
    public void Prepare(bool isRewardedChest)
    {
        if (RewardBasedOnLevel)
        {
            Reward = BaseAmount + AmountPerLevel * TinyData.CurrentLevel;
        }

        if (RewardType == CurrencyType.XP)
        {
            // The XP reward is RewardInt percent of the XP needed for the current level; for
            // example, 200 XP and a RewardInt of 15 give 30.
            Reward = Mathf.RoundToInt(TinyData.XPForLevel(TinyData.CurrentLevel) * RewardInt * 0.01f);
        }

        if (RewardType == CurrencyType.Storage)
        {
            Reward = Smith.QuantityBasedOnLevel(BaseAmount);
        }

        if (RewardType == CurrencyType.RandomArrow)
        {
            // Enabled arrow indices are collected into a bit field with AddBit, and RandomBit then
            // narrows the field; a positive result halves Reward.
            AdditionalField = 0;
            for (int i = 0; i < TinyData.Instance.Arrows.Count; i++)
            {
                if (TinyData.Instance.Arrows[i].IsEnabled)
                {
                    AdditionalField = AdditionalField.AddBit(i);
                }
            }
            AdditionalField = AdditionalField.RandomBit();
            if (AdditionalField > 0) Reward /= 2;
        }

        if (!isRewardedChest)
        {
            // Example: a Reward of 40 with a percentage of 50 becomes 20.
            Reward *= ProtoLoader<TinySettings>.Instance.NormalChestRewardConversionPercentage * 0.01f;
        }
    }

    public bool CanUse(ChestTypeEnum type)
    {
        var isRewarded = type == ChestTypeEnum.Rewarded;

        if (isRewarded)
        {
            switch (RewardType)
            {
                case CurrencyType.IngameArrowRefill:
                    return GameControl.CanRefillIngameArrow();
                case CurrencyType.HPRefill:
                    return GameControl.IsPlaying && Shooter.Instance.IsHeavilyDamaged;
                case CurrencyType.TowerCDRefill:
                    return GameControl.IsPlaying && IngameGUI.Instance.TarAbility.CanBeRefilled;
                case CurrencyType.NonTowerCDRefill:
                    return GameControl.IsPlaying && IngameGUI.Instance.SpecialAbility.CanBeRefilled;
                case CurrencyType.RandomArrow:
                    return !GameControl.IsPlaying;
                case CurrencyType.Storage:
                    return !GameControl.IsPlaying;
                case CurrencyType.SpeedUp:
                    return !GameControl.IsPlaying && TinyData.Instance.SmithJobs.Count > 0 && TinyData.Instance.SmithJobs[0].Type == ArrowType.Normal;
                case CurrencyType.XP:
                    {
                        // XP is offered only if the reward plus a 25% margin leaves the level
                        // unchanged. Example: 950 XP and a Reward of 40 test 950 + 50 = 1000; if
                        // 1000 reaches the next level, the result is false. Reward is read as it
                        // stands, so the answer depends on whether Prepare has already run.
                        int level = TinyData.LevelForXP(TinyData.Instance.XP + Mathf.RoundToInt(Reward * 1.25f));
                        return TinyData.CurrentLevel == level;
                    }
                // In a rewarded chest, every other reward type is allowed.
                default:
                    return true;
            }
        }
        else
        {
            switch (RewardType)
            {
                case CurrencyType.RandomArrow:
                    return !GameControl.IsPlaying;
                case CurrencyType.Gold:
                case CurrencyType.Gem:
                    return true;
                case CurrencyType.XP:
                    {
                        int level = TinyData.LevelForXP(TinyData.Instance.XP + Mathf.RoundToInt(Reward * 1.25f));
                        return TinyData.CurrentLevel == level;
                    }
                // A normal chest accepts only random arrows, gold, gems and XP; it rejects every
                // other type.
                default:
                    return false;

            }
        }

    }

    public bool CanUseInAction()
    {
        switch (RewardType)
        {
            case CurrencyType.IngameArrowRefill:
                return GameControl.CanRefillIngameArrow();
            case CurrencyType.HPRefill:
                return GameControl.IsPlaying && Shooter.Instance.IsHeavilyDamaged;
            case CurrencyType.TowerCDRefill:
                return GameControl.IsPlaying && IngameGUI.Instance.TarAbility.CanBeRefilled;
            case CurrencyType.NonTowerCDRefill:
                return GameControl.IsPlaying && IngameGUI.Instance.SpecialAbility.CanBeRefilled;
            default:
                return false;
        }
    }

    public override string ToString()
    {
        return ID + ": " + RewardType;
    }

}
