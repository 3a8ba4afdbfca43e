/*
 * Holds gold, premium and XP amounts, serialized by protobuf under fixed field numbers. Collect
 * adds these amounts, optionally halved, into an accumulator passed in. Award records a scaled
 * copy, tagged with its type and source, in the current game stats. Consume adds the full amounts
 * to the player's stored totals.
 */
using ProtoBuf;
using System;
using UnityEngine;

[Serializable, ProtoContract]
public class LevelReward
{
    /// <summary>
    /// Factor used by the Reduced reward type.
    /// </summary>
    public const float ReduceModifier = 0.5f;
    [ProtoMember(1)]
    public int Gold;
    [ProtoMember(2)]
    public int Premium;
    [ProtoMember(3)]
    public int XP;

    /// <summary>
    /// The enums are stored as ints so that protobuf serializes a plain field number; the
    /// properties below only cast.
    /// </summary>
    [ProtoMember(101)]
    public int RewardTypeInternal;
    public LevelRewardType RewardType
    {
        get { return (LevelRewardType)RewardTypeInternal; }
        set { RewardTypeInternal = (int)value; }
    }
    [ProtoMember(102)]
    public int RewardSourceTypeInternal;
    public LevelRewardSourceType RewardSourceType
    {
        get { return (LevelRewardSourceType)RewardSourceTypeInternal; }
        set { RewardSourceTypeInternal = (int)value; }
    }

    public void Consume()
    {
        // XP goes to XPEvent rather than a plain XP total, and no reduction is applied here.
        TinyData.Instance.Gold += Gold;
        TinyData.Instance.Premium += Premium;
        TinyData.Instance.XPEvent += XP;
    }

    /// <summary>
    /// Nothing is recorded for None. Any other type adds a new entry to RewardStats and leaves this
    /// instance unchanged.
    /// </summary>
    public void Award(LevelRewardType rewardModifier, LevelRewardSourceType rewardSource)
    {
        int tempGold = 0;
        int tempPremium = 0;
        int tempXP = 0;
        switch (rewardModifier)
        {
            case LevelRewardType.Normal:
                tempGold = Gold;
                tempPremium = Premium;
                tempXP = XP;
                break;
            case LevelRewardType.Reduced:
                // Mathf.RoundToInt rounds halves to the even integer. Gold 5 gives 2.5, which
                // rounds to 2. Gold 7 gives 3.5, which rounds to 4.
                tempGold = Mathf.RoundToInt(Gold * ReduceModifier);
                tempPremium = Mathf.RoundToInt(Premium * ReduceModifier);
                tempXP = Mathf.RoundToInt(XP * ReduceModifier);
                break;
            case LevelRewardType.None:
                break;
        }

        if (rewardModifier != LevelRewardType.None)
        {
            var newReward = new LevelReward()
            {
                Gold = tempGold,
                Premium = tempPremium,
                XP = tempXP,
                RewardType = rewardModifier,
                RewardSourceType = rewardSource
            };

            GameControl.CurrentStat.RewardStats.Add(newReward);
        }
    }

    /// <summary>
    /// Adds into cachedReward instead of returning a new object, so several rewards can be summed
    /// into one. None adds zero.
    /// </summary>
    public void Collect(LevelReward cachedReward, LevelRewardType rewardModifier = LevelRewardType.Normal)
    {
        int tempGold = 0;
        int tempPremium = 0;
        int tempXP = 0;
        switch (rewardModifier)
        {
            case LevelRewardType.Normal:
                tempGold = Gold;
                tempPremium = Premium;
                tempXP = XP;
                break;
            case LevelRewardType.Reduced:
                tempGold = Mathf.RoundToInt(Gold * ReduceModifier);
                tempPremium = Mathf.RoundToInt(Premium * ReduceModifier);
                tempXP = Mathf.RoundToInt(XP * ReduceModifier);
                break;
            case LevelRewardType.None:
                break;
        }

        cachedReward.Gold += tempGold;
        cachedReward.Premium += tempPremium;
        cachedReward.XP += tempXP;
    }

    public override string ToString()
    {
        // Premium is labelled "Gem" in this text.
        return "Gold: " + Gold + ", Gem: " + Premium + ", XP: " + XP;
    }
}
