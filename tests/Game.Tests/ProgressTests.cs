using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ProgressTests
{
    static Level NewLevel()
    {
        return new Level
        {
            FinishReward = new LevelReward { Gold = 100, Premium = 2, XP = 10 },
            StarRewards = Enumerable.Range(0, 3).Select(i => new LevelReward { Gold = 10, XP = 4 }).ToList()
        };
    }

    static TinyData NewGame()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        StoryData.Seed();
        Assert.False(TinyData.HasClaimableDailMission);
        GameControl.CurrentStat = LevelStat.GetNew;
        // A notification already showing queues the next one: its prefab, which would show it, is not here.
        typeof(AchievementNotificationGUI).GetField("isActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(AchievementNotificationGUI.Instance, true);
        return TinyData.Instance;
    }

    [Fact]
    public void WinOpensTheNextDayPaysFirstCompletionAndStarsCountsTheMissionAndSaves()
    {
        var td = NewGame();
        int gold = td.Gold, premium = td.Premium;

        TinyData.Win(NewLevel(), 3);

        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.Equal(2, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[0].StarCount);
        Assert.Equal(LevelStat.EndTypeEnum.Win, td.CompletedLevels[0].LevelStats.Single().EndType);
        Assert.Equal(gold + 130, td.Gold);
        Assert.Equal(premium + 2, td.Premium);
        Assert.Equal(22, td.XP);
        Assert.Equal(1, td.DailyMission.Missions.Single(m => m.Type == (int)AchievementCategoryType.Complete_Level).CurrentValue);
    }

    [Fact]
    public void ReplayedWinPaysNoFirstCompletionHalvesStarsKeepsBestStarsAndAddsNoDay()
    {
        var td = NewGame();
        TinyData.Win(NewLevel(), 3);
        td = TinyData.Instance;
        int gold = td.Gold, premium = td.Premium, xp = td.XP;
        GameControl.CurrentStat = LevelStat.GetNew;

        TinyData.Win(NewLevel(), 1);

        td = TinyData.Instance;
        Assert.Equal(2, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[0].StarCount);
        Assert.Equal(gold + 15, td.Gold);
        Assert.Equal(premium, td.Premium);
        Assert.Equal(xp + 6, td.XP);
        Assert.All(GameControl.CurrentStat.RewardStats, r => Assert.Equal(LevelRewardType.Reduced, r.RewardType));
    }

    [Fact]
    public void WinOnTheLastOfTheSeventyTwoDaysAddsNoFurtherDay()
    {
        var td = NewGame();
        while (td.CompletedLevels.Count < 72) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = 71;

        TinyData.Win(NewLevel(), 2);

        Assert.Equal(72, TinyData.Instance.CompletedLevels.Count);
        Assert.Equal(2, TinyData.Instance.CompletedLevels[71].StarCount);
    }

    [Fact]
    public void WinningTheManStorysLastDayCountsItAsFinished()
    {
        var td = NewGame();
        while (td.CompletedLevels.Count < 24) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = 23;

        TinyData.Win(NewLevel(), 1);

        Assert.Contains("ach_finish_man", TinyData.Instance.CompletedAchievements);
        var counts = TinyData.Instance.AchievementTypeCount;
        Assert.Equal(1, counts[(int)AchievementCategoryType.Finish_Level_Man]);
        Assert.Equal(1, counts[(int)AchievementCategoryType.Finish_Level]);
        Assert.False(counts.ContainsKey((int)AchievementCategoryType.Finish_Level_Dwarf));
    }

    [Fact]
    public void DefeatRecordsGameOverPaysEnemyRewardsAndOpensNoDay()
    {
        var td = NewGame();
        int gold = td.Gold;
        GameControl.CurrentStat.RewardStats.Add(new LevelReward { Gold = 7, XP = 3, RewardSourceType = LevelRewardSourceType.Enemy });

        TinyData.Defeat(NewLevel());

        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.Single(td.CompletedLevels);
        Assert.Equal(0, td.CompletedLevels[0].StarCount);
        Assert.Equal(LevelStat.EndTypeEnum.GameOver, td.CompletedLevels[0].LevelStats.Single().EndType);
        Assert.Equal(gold + 7, td.Gold);
        Assert.Equal(3, td.XP);
    }

    [Fact]
    public void NextLevelButtonAdvancesTheDayAndLoadsTheSettingsScene()
    {
        var td = NewGame();
        td.SelectedLevel = 23;

        CommonButtonActions.OnNextLevelButton();
        GameHost.Loaded();

        Assert.Equal(24, TinyData.Instance.SelectedLevel);
        Assert.Equal(1, TinyData.Instance.SelectedSetting);
        Assert.Equal("Level2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AWinThatCrossesALevelsXPLevelsUpAndNamesTheArrowItUnlocks()
    {
        var td = NewGame();
        int arrowLevel = Arrows.Instance.ArrowInfos[1].LevelRequirement;
        td.XP = TinyData.TotalXPForLevel(arrowLevel - 1) - 1;
        var level = NewLevel();
        level.FinishReward = new LevelReward { XP = 1 };
        level.StarRewards.ForEach(r => r.XP = 0);

        TinyData.Win(level, 1);

        Assert.Equal(arrowLevel, TinyData.CurrentLevel);
        Assert.True(TinyData.DidLevelUpWithLastWin);
        Assert.True(TinyData.HasNewContent);
        Assert.Equal(1, TinyData.NewArrowIndex);

        GameControl.CurrentStat = LevelStat.GetNew;
        TinyData.Win(level, 1);
        Assert.False(TinyData.DidLevelUpWithLastWin);
        Assert.Equal(-1, TinyData.NewArrowIndex);
    }

    [Fact]
    public void LevelFollowsTheXPTableAndStaysAtTheTopPastItsEnd()
    {
        NewGame();
        int last = ExperienceSettings.Instance.RequiredXPForLevel.Length - 1;

        Assert.Equal(0, TinyData.LevelForXP(0));
        Assert.Equal(0, TinyData.LevelForXP(TinyData.XPForLevel(0) - 1));
        Assert.Equal(1, TinyData.LevelForXP(TinyData.TotalXPForLevel(0)));
        Assert.Equal(TinyData.TotalXPForLevel(4) + TinyData.XPForLevel(5), TinyData.TotalXPForLevel(5));
        Assert.Equal(last, TinyData.LevelForXP(TinyData.TotalXPForLevel(last) - 1));
        Assert.Equal(last, TinyData.LevelForXP(TinyData.TotalXPForLevel(last) + 1000));
    }

    [Fact]
    public void EachStoryUnlocksAfterTheDaysBeforeItAndMapsToItsScene()
    {
        var td = NewGame();
        Assert.True(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Man));
        Assert.False(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf));
        while (td.CompletedLevels.Count < 25) td.CompletedLevels.Add(new CompletedLevel());
        Assert.True(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf));
        Assert.False(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Elf));

        td.SelectedSetting = 2;
        Assert.Equal("Level3", TinyData.NextSceneName);
        Assert.Equal("Level1", LevelSettings.GetSceneNameFromSetting(3));
    }
}

internal static class StoryData
{
    public static void Seed()
    {
        if (Bows.Instance.BowInfos == null || Bows.Instance.BowInfos.Count == 0)
            Bows.Instance.BowInfos = Enumerable.Range(0, 15).Select(i => new BowInfo { Type = (LevelSettingTypeEnum)(i / 5), SlotCount = 2, NormalArrowQuantity = 40, LevelRequired = 20 + i }).ToList();
        if (Arrows.Instance.ArrowInfos == null || Arrows.Instance.ArrowInfos.Count == 0)
            Arrows.Instance.ArrowInfos = Enumerable.Range(0, 6).Select(i => new ArrowInfo { Type = (ArrowType)i, LevelRequired = i, XPRequired = i == 0 ? 0 : TinyData.TotalXPForLevel(i - 1) }).ToList();
        if (Missions.Instance.MissionDatas.Count == 0)
            foreach (var id in new[] { AchievementCategoryType.Shoot, AchievementCategoryType.Kill_Goblin, AchievementCategoryType.Complete_Level })
                Missions.Instance.MissionDatas.Add(new MissionData { ID4 = (int)id, RewardPer1 = 0.2f });
    }
}
