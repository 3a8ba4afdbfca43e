/*
 * Holds server-side game tuning values loaded through ProtoLoader, such as chest chances, ad
 * limits, arrow scaling and starting currency. StartGoldByPlatform and StartGemByPlatform always
 * return the Android values. GetChestCountPerGame chooses a chest limit from the restriction mode
 * and, in per-setting mode, from the setting currently selected in TinyData. Version reads and
 * writes the serialized m_Version field.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class TinySettings : ProtoLoader<TinySettings>
{
    public enum ChestRestrictionTypeEnum
    {
        None,
        PerSetting
    }

    [ProtoMember(1)]
    public int RewardedChestPercentage;

    [ProtoMember(2)]
    public int ChestPercentage;

    [ProtoMember(3)]
    public int m_Version;

    [ProtoMember(4)]
    public List<RewardItem> RewardItems = new List<RewardItem>();

    [ProtoMember(6)]
    public int MaxChestPerGame;

    [ProtoMember(7)]
    public int NormalChestRewardConversionPercentage;

    [ProtoMember(8)]
    public int RewardDistributionPercentage;

    [ProtoMember(9)]
    public int MaximumGamesWithoutAd;

    [ProtoMember(10)]
    public int AdPercentage;

    [ProtoMember(11)]
    public int NormalArrowBase;

    [ProtoMember(12)]
    public float NormalArrowLVLFactor;

    [ProtoMember(13)]
    public int SpecialArrowBase;

    [ProtoMember(14)]
    public float SpecialArrowLVLFactor;

    [ProtoMember(15)]
    public int StartGold;

    [ProtoMember(16)]
    public int StartGem;

    [ProtoMember(17)]
    public int DailyRewardResetGem;

    [ProtoMember(18)]
    public ChestRestrictionTypeEnum ChestRestrictionType;

    [ProtoMember(19)]
    public int MaxChestPerGameManSetting;

    [ProtoMember(20)]
    public int MaxChestPerGameDwarfSetting;

    [ProtoMember(21)]
    public int MaxChestPerGameElfSetting;

    [ProtoMember(22)]
    public bool IsChestChanceStacking;

    [ProtoMember(23)]
    public int TutorialNeededForChest;

    [ProtoMember(24)]
    public int StartGoldAndroid;
    
    [ProtoMember(25)]
    public int StartGemAndroid;

    public override bool ServerSide
    {
        get { return true; }
    }

    public int StartGoldByPlatform
    {
        get
        {
            return StartGoldAndroid;
        }
    }

    public int StartGemByPlatform
    {
        get
        {
            return StartGemAndroid;
        }
    }

    /// <summary>
    /// When ChestRestrictionType is None or an unknown value, MaxChestPerGame is returned. Under
    /// PerSetting, the selected setting chooses among the three limits, and the Man limit also
    /// covers any unlisted setting.
    /// </summary>
    public int GetChestCountPerGame
    {
        get
        {
            switch (ChestRestrictionType)
            {
                case ChestRestrictionTypeEnum.None:
                    return MaxChestPerGame;

                case ChestRestrictionTypeEnum.PerSetting:
                    switch (TinyData.Instance.SelectedSettingType)
                    {
                        case LevelSettingTypeEnum.Man:
                        default:
                            return MaxChestPerGameManSetting;
                        case LevelSettingTypeEnum.Dwarf:
                            return MaxChestPerGameDwarfSetting;
                        case LevelSettingTypeEnum.Elf:
                            return MaxChestPerGameElfSetting;
                    }

                default:
                    return MaxChestPerGame;
            }
        }
    }    

    public override int Version
    {
        get { return m_Version; }
        set { m_Version = value; }
    }
}
