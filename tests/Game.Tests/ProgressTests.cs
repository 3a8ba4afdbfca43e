/*
 * Checks what winning or losing a day does to the save and the end screens, and how XP, story
 * unlocks and scene names follow from it. NewGame boots the host, seeds StoryData, asserts nothing
 * can be claimed and gives GameControl a fresh LevelStat, which Win and Defeat fill with
 * RewardStats. PlayedDay builds a day's GameControl that already holds two kills and one enemy
 * reward. NewLevel gives a level with known rewards, so totals can be traced by hand. StoryData
 * fills the bow, arrow and mission tables only when they are empty.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ProgressTests
{
    static Level NewLevel()
    {
        // The finish pays 100 gold, 2 gems and 10 XP, and each of the three stars pays 10 gold, 4
        // XP and no gems. Each call builds new objects.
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
        // Each test starts with an empty LevelStat, and the replay and level-up tests reset it
        // again between wins.
        GameControl.CurrentStat = LevelStat.GetNew;
        return TinyData.Instance;
    }

    /// <summary>
    /// The chosen day's GameControl as its level scene holds it, once the day was played: its arrows
    /// mapped, two goblins killed for 7 gold and 3 XP. It is disabled, so its Start (the day hint
    /// that starts the level) does not run again.
    /// </summary>
    internal static void PlayedDay(TinyData td, int day)
    {
        while (td.CompletedLevels.Count <= day) td.CompletedLevels.Add(new CompletedLevel());
        // The loop above pads CompletedLevels until the index day exists, so selecting it is in
        // range.
        td.SelectedLevel = day;
        LevelTests.FromScene<GameControl>(c => c.enabled = false).MapArrows();
        // Two kills and one enemy reward of 7 gold and 3 XP: these are the "2", "3" and "7" that
        // the end screens show.
        GameControl.CurrentStat.EnemiesKilled.AddRange(new[] { 0, 1 });
        GameControl.CurrentStat.RewardStats.Add(new LevelReward { Gold = 7, XP = 3, RewardSourceType = LevelRewardSourceType.Enemy });
    }


    [Fact]
    public void AWonDayShowsItsStarsAndRewardsThenTheEnemiesOnTheVictoryScreenPaysThemAndOffersTheNextDay()
    {
        var td = NewGame();
        PlayedDay(td, 1);
        var level = GameControl.CurrentLevel;
        int gold = td.Gold, premium = td.Premium;
        // The star totals are summed from the day's own data, so the checks hold whatever its
        // rewards are.
        int starXP = level.StarRewards.Sum(r => r.XP), starGold = level.StarRewards.Sum(r => r.Gold), starGems = level.StarRewards.Sum(r => r.Premium);

        TinyData.Win(level, 3);
        VictoryGUI.Show();
        var victory = VictoryGUI.Instance;

        // After 2 s the stars and star rewards show, and by 6 s the finish reward has been added.
        // By 11 s the flag reads enemies_defeated with 2 kills, 3 XP and 7 gold. By 19 s the
        // remaining arrows and the next-day button show.
        GameHost.Seconds(2);
        Assert.Equal(3, victory.BottomStars.Count(s => s.gameObject.activeSelf));
        Assert.Equal(string.Format(LanguageManager.Get("day_completed"), 2), victory.FlagText.text);
        Assert.Equal(new[] { starXP, starGold, starGems }.Select(n => n.ToString()), new[] { victory.XPText.text, victory.GoldText.text, victory.GemText.text });
        GameHost.Seconds(4);
        Assert.Equal((starXP + level.FinishReward.XP).ToString(), victory.XPText.text);
        Assert.Equal((starGold + level.FinishReward.Gold).ToString(), victory.GoldText.text);
        GameHost.Seconds(5);
        Assert.Equal(new[] { LanguageManager.Get("enemies_defeated"), "2", "3", "7" }, new[] { victory.FlagText.text, victory.SkullText.text, victory.XPText.text, victory.GoldText.text });
        GameHost.Seconds(8);
        Assert.Equal(LanguageManager.Get("arrows_remaining"), victory.RemainingArrowsText.text);
        Assert.True(victory.NextLevelButton.activeSelf);
        Assert.True(victory.NextDayPulse.enabled);
        Assert.Equal(TinyData.Instance.Gold.ToString(), MenuStatGUI.Instance.GoldText.text);

        GameHost.ForgetSaves();
        td = TinyData.Instance;
        // Winning day index 1 adds the next day, which makes three records.
        Assert.Equal(3, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[1].StarCount);
        Assert.Equal(LevelStat.EndTypeEnum.Win, td.CompletedLevels[1].LevelStats.Single().EndType);
        // Gold is the old amount plus the finish, the stars and the 7 from enemies; XP adds up the
        // same way, with the enemies' 3.
        Assert.Equal(gold + level.FinishReward.Gold + starGold + 7, td.Gold);
        Assert.Equal(premium + level.FinishReward.Premium + starGems, td.Premium);
        Assert.Equal(level.FinishReward.XP + starXP + 3, td.XP);
        Assert.Equal(1, td.DailyMission.Missions.Single(m => m.Type == (int)AchievementCategoryType.Complete_Level).CurrentValue);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AWinPaysTheStarsEarnedAndAReplayPaysNoFirstCompletionHalvesStarsKeepsBestStarsAndAddsNoDay()
    {
        var td = NewGame();
        int gold = td.Gold, premium = td.Premium, xp = td.XP;
        // First win with 2 stars: 100 + 2 × 10 = 120 gold.
        TinyData.Win(NewLevel(), 2);
        td = TinyData.Instance;
        Assert.Equal(gold + 100 + 20, td.Gold);
        gold = td.Gold; premium = td.Premium; xp = td.XP;
        GameControl.CurrentStat = LevelStat.GetNew;

        // Replay with 1 star: there is no finish reward and no gems, and the one star's 10 gold
        // and 4 XP are halved to 5 and 2. The best of 2 stars is kept, no third record is added,
        // and every RewardStat is marked Reduced.
        TinyData.Win(NewLevel(), 1);

        td = TinyData.Instance;
        Assert.Equal(2, td.CompletedLevels.Count);
        Assert.Equal(2, td.CompletedLevels[0].StarCount);
        Assert.Equal(gold + 5, td.Gold);
        Assert.Equal(premium, td.Premium);
        Assert.Equal(xp + 2, td.XP);
        Assert.All(GameControl.CurrentStat.RewardStats, r => Assert.Equal(LevelRewardType.Reduced, r.RewardType));
    }

    [Fact]
    public void WinOnTheLastOfTheSeventyTwoDaysAddsNoFurtherDay()
    {
        var td = NewGame();
        while (td.CompletedLevels.Count < 72) td.CompletedLevels.Add(new CompletedLevel());
        // Day index 71 is the last of 72, and winning it adds no 73rd record.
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
        // Index 23 is the last of the man story's 24 days. Winning it counts once for
        // Finish_Level_Man and its parent Finish_Level, not at all for the dwarf, and completes
        // ach_finish_man.
        td.SelectedLevel = 23;

        TinyData.Win(NewLevel(), 1);

        Assert.Contains("ach_finish_man", TinyData.Instance.CompletedAchievements);
        var counts = TinyData.Instance.AchievementTypeCount;
        Assert.Equal(1, counts[(int)AchievementCategoryType.Finish_Level_Man]);
        Assert.Equal(1, counts[(int)AchievementCategoryType.Finish_Level]);
        Assert.False(counts.ContainsKey((int)AchievementCategoryType.Finish_Level_Dwarf));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void ALostDayShowsTheEnemiesRewardsOnTheGameOverScreenPaysThemAndOffersARefill()
    {
        var td = NewGame();
        // Ten arrows are taken from the normal stock before the day is set up.
        td.Arrows[0].Quantity -= 10;
        PlayedDay(td, 0);
        int gold = td.Gold;

        // A defeat pays only the enemies' reward: gold rises by 7 and XP ends at 3. Stars stay at
        // 0 and no day is added.
        TinyData.Defeat(GameControl.CurrentLevel);
        GameOverGUI.Show();
        var gameOver = GameOverGUI.Instance;

        GameHost.Seconds(2);
        Assert.Equal(new[] { "2", "3", "7" }, new[] { gameOver.SkullText.text, gameOver.XPText.text, gameOver.GoldText.text });
        GameHost.Seconds(8);
        Assert.Equal(LanguageManager.Get("arrows_remaining"), gameOver.RemainingArrowsText.text);
        // The game over screen shows Store.RefillPrice on its refill button and pulses it.
        Assert.Equal(Store.RefillPrice.ToString(), gameOver.RefillGemText.text);
        Assert.True(gameOver.RefillPulse.enabled);
        Assert.Equal(TinyData.Instance.Gold.ToString(), MenuStatGUI.Instance.GoldText.text);

        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.Single(td.CompletedLevels);
        Assert.Equal(0, td.CompletedLevels[0].StarCount);
        Assert.Equal(LevelStat.EndTypeEnum.GameOver, td.CompletedLevels[0].LevelStats.Single().EndType);
        Assert.Equal(gold + 7, td.Gold);
        Assert.Equal(3, td.XP);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void NextLevelButtonAdvancesTheDayAndLoadsTheSettingsScene()
    {
        var td = NewGame();
        // Day index 23 is the man's last, so the next is index 24, day 1 of setting 1, whose scene
        // is Level2.
        td.SelectedLevel = 23;

        CommonButtonActions.OnNextLevelButton();
        GameHost.Loaded();

        Assert.Equal(24, TinyData.Instance.SelectedLevel);
        Assert.Equal(1, TinyData.Instance.SelectedSetting);
        Assert.Equal("Level2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AWinThatCrossesALevelShowsTheLevelUpScreenThenGivesArrowsAndPointsAtTheSmithForTheNewArrow()
    {
        var td = NewGame();
        TutorialManager.MarkTutorialCompleted(TutorialManager.Tutorial_Bow_ID);
        int arrowLevel = Arrows.Instance.ArrowInfos[1].LevelRequirement;
        // XP is set one short of TotalXPForLevel(arrowLevel - 1), which is level index arrowLevel
        // - 1. The win's XP carries it to arrowLevel, where arrow 1 becomes new.
        td.XP = TinyData.TotalXPForLevel(arrowLevel - 1) - 1;
        PlayedDay(td, 1);
        int normal = td.Arrows[0].Quantity, special = td.Arrows[1].Quantity;
        var settings = ProtoLoader<TinySettings>.Instance;

        TinyData.Win(GameControl.CurrentLevel, 3);
        Assert.Equal(arrowLevel, TinyData.CurrentLevel);
        Assert.True(TinyData.HasNewContent);
        Assert.Equal(1, TinyData.NewArrowIndex);
        VictoryGUI.Show();
        GameHost.Seconds(18);
        var levelUp = LevelUpGUI.Instance;
        Assert.True(levelUp.IsActive);
        // The level-up screen shows arrowLevel + 1, one above the index.
        Assert.Equal((arrowLevel + 1).ToString(), levelUp.LevelText.text);
        Assert.True(VictoryGUI.Instance.SmithMessage[0].activeSelf);

        levelUp.OnHideButton();
        GameHost.Seconds(1);
        // The gifts use the shown level: base plus (int)(shown level × factor). For example, base
        // 10, factor 1.5 and shown level 4 give 10 + 6 = 16 arrows.
        int normalGift = settings.NormalArrowBase + (int)((arrowLevel + 1) * settings.NormalArrowLVLFactor);
        int specialGift = settings.SpecialArrowBase + (int)((arrowLevel + 1) * settings.SpecialArrowLVLFactor);
        var gift = ArrowRewardGUI.Instance;
        Assert.Equal(new[] { normalGift, specialGift }.Select(n => n.ToString()), gift.ArrowQuantities.Select(t => t.text));
        Assert.Equal(normal + normalGift, td.Arrows[0].Quantity);
        Assert.Equal(special + specialGift, td.Arrows[1].Quantity);
        GameHost.Seconds(6);
        // Tutorial 25 then points at the smith, and its second message is arrow 1's own tutorial
        // message.
        Assert.Equal(25, TutorialManager.ActiveTutorialID);
        Assert.Equal(1f, FingerHintGUI.Instance.Group.alpha);
        Assert.Equal(Arrows.Instance.ArrowInfos[1].TutorialMessage.Key, Tutorials.GetCachedInfo(25).Messages[1].Text.Key);
        GameHost.AssertNoErrorLogged();

        GameControl.CurrentStat = LevelStat.GetNew;
        // A second win with a fresh stat crosses no level, so there is no level-up and
        // NewArrowIndex returns to -1.
        TinyData.Win(GameControl.CurrentLevel, 1);
        Assert.False(TinyData.DidLevelUpWithLastWin);
        Assert.Equal(-1, TinyData.NewArrowIndex);
    }

    [Fact]
    public void LevelFollowsTheXPTableAndStaysAtTheTopPastItsEnd()
    {
        NewGame();
        int last = ExperienceSettings.Instance.RequiredXPForLevel.Length - 1;

        // LevelForXP stays 0 below XPForLevel(0) and reaches 1 exactly at TotalXPForLevel(0). Each
        // total is the previous total plus that level's XP, and any XP past the last total stays
        // at the last level.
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
        // A new save has only the man's story; the dwarf's opens at 25 records, and the elf's is
        // still closed then.
        Assert.True(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Man));
        Assert.False(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf));
        while (td.CompletedLevels.Count < 25) td.CompletedLevels.Add(new CompletedLevel());
        Assert.True(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf));
        Assert.False(TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Elf));

        td.SelectedSetting = 2;
        // Setting 2 loads Level3, and setting 3 wraps around to Level1.
        Assert.Equal("Level3", TinyData.NextSceneName);
        Assert.Equal("Level1", LevelSettings.GetSceneNameFromSetting(3));
    }
}

internal static class StoryData
{
    /// <summary>
    /// Fills each table only when it is empty, leaving loaded data as it is.
    /// </summary>
    public static void Seed()
    {
        // Fifteen bows, five per setting: i / 5 gives setting 0 for bows 0 to 4, setting 1 for
        // bows 5 to 9 and setting 2 for bows 10 to 14. Their required levels run from 20 to 34.
        if (Bows.Instance.BowInfos == null || Bows.Instance.BowInfos.Count == 0)
            Bows.Instance.BowInfos = Enumerable.Range(0, 15).Select(i => new BowInfo { Type = (LevelSettingTypeEnum)(i / 5), SlotCount = 2, NormalArrowQuantity = 40, LevelRequired = 20 + i }).ToList();
        // Six arrows: arrow i requires level i and TotalXPForLevel(i - 1) XP, or 0 XP for the
        // first arrow.
        if (Arrows.Instance.ArrowInfos == null || Arrows.Instance.ArrowInfos.Count == 0)
            Arrows.Instance.ArrowInfos = Enumerable.Range(0, 6).Select(i => new ArrowInfo { Type = (ArrowType)i, LevelRequired = i, XPRequired = i == 0 ? 0 : TinyData.TotalXPForLevel(i - 1) }).ToList();
        // Shoot, Kill_Goblin and Complete_Level each earn 0.2 per unit of their goal.
        if (Missions.Instance.MissionDatas.Count == 0)
            foreach (var id in new[] { AchievementCategoryType.Shoot, AchievementCategoryType.Kill_Goblin, AchievementCategoryType.Complete_Level })
                Missions.Instance.MissionDatas.Add(new MissionData { ID4 = (int)id, RewardPer1 = 0.2f });
    }
}
