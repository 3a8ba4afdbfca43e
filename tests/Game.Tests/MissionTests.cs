/*
 * Checks daily missions and achievements by feeding events into DailyMissionManager's private
 * static Consume through reflection. It then reads the save, the missions and achievements
 * screens, the gem reset and the achievement pop-up. NewGame boots the host and seeds StoryData so
 * that Shoot, Kill_Goblin and Complete_Level have mission data, then asserts that nothing can be
 * claimed yet. MissionOf finds a mission by its type and RowOf finds that mission's row. Dispose
 * clears the cached Achievements instance after every test, because one test replaces its list.
 */
using System;
using System.Linq;
using System.Reflection;
using RalroRo;
using Xunit;

public class MissionTests : IDisposable
{
    public void Dispose()
    {
        // Without this, the two-entry list that the achievement test puts in place would stay in
        // the cached instance for the tests that follow.
        ScriptableObjectBase<Achievements>.instance = null;
    }

    static TinyData NewGame()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        StoryData.Seed();
        Assert.False(TinyData.HasClaimableDailMission);
        return TinyData.Instance;
    }

    static void Consume(ID4 type, int value = 1)
    {
        // The target is null because Consume is static, and the arguments go in (type, value)
        // order. If the method cannot be found, GetMethod returns null and Invoke throws.
        typeof(DailyMissionManager).GetMethod("Consume", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { type, value });
    }

    static Mission MissionOf(ID4 type)
    {
        // Single throws when the type has no mission or has more than one.
        return TinyData.Instance.DailyMission.Missions.Single(m => m.Type == (int)type);
    }

    [Fact]
    public void TheFirstLookCreatesTodaysThreeMissionsWithRewardsFromTheirData()
    {
        var td = NewGame();

        // Day holds ticks, and only the UTC date is compared, not the time of day.
        Assert.Equal(DateTime.UtcNow.Date, new DateTime(td.DailyMission.Day).Date);
        Assert.Equal(50, MissionOf(AchievementCategoryType.Shoot).CompletitionValue);
        Assert.Equal(50, MissionOf(AchievementCategoryType.Kill_Goblin).CompletitionValue);
        var level = MissionOf(AchievementCategoryType.Complete_Level);
        Assert.Equal(3, level.CompletitionValue);
        var data = Missions.Instance.MissionDatas.Find(d => d.ID4 == (int)AchievementCategoryType.Complete_Level);
        // The reward is the goal times RewardPer1, rounded by Convert.ToInt32. With the seeded
        // 0.2, 3 × 0.2 = 0.6, which gives 1.
        Assert.Equal(Convert.ToInt32(3 * data.RewardPer1), level.Reward);
    }

    [Fact]
    public void MissionsRenewOnANewUtcDayAndStayWithinTheSameDay()
    {
        var td = NewGame();
        Consume(AchievementCategoryType.Shoot_Normal);

        // On the same UTC day, CheckValidity keeps the mission and its count of 1. Moving Day back
        // one day makes the next check replace the missions, so Shoot returns to 0 and Day becomes
        // today.
        DailyMissionManager.CheckValidity();
        Assert.Equal(1, MissionOf(AchievementCategoryType.Shoot).CurrentValue);

        td.DailyMission.Day = DateTime.UtcNow.AddDays(-1).Ticks;
        DailyMissionManager.CheckValidity();
        Assert.Equal(0, MissionOf(AchievementCategoryType.Shoot).CurrentValue);
        Assert.Equal(DateTime.UtcNow.Date, new DateTime(td.DailyMission.Day).Date);
    }

    [Fact]
    public void EachEventCountsOnceTowardsItsOwnOrItsParentsMissionAndStopsAtTheGoal()
    {
        NewGame();

        // A value of 5 for Kill_Goblin_Mage still adds only 1 to Kill_Goblin, and the orc kill
        // leaves that count alone. Shoot_Fire adds 1 to Shoot, and four level completions stop at
        // the goal of 3.
        Consume(AchievementCategoryType.Kill_Goblin_Mage, 5);
        Consume(AchievementCategoryType.Kill_Orc_Normal);
        Consume(AchievementCategoryType.Shoot_Fire);
        for (int i = 0; i < 4; i++) Consume(AchievementCategoryType.Complete_Level);

        Assert.Equal(1, MissionOf(AchievementCategoryType.Kill_Goblin).CurrentValue);
        Assert.Equal(1, MissionOf(AchievementCategoryType.Shoot).CurrentValue);
        Assert.Equal(3, MissionOf(AchievementCategoryType.Complete_Level).CurrentValue);
        Assert.True(TinyData.HasClaimableDailMission);
    }

    static MissionElementGUI RowOf(ID4 type)
    {
        // The screen's rows follow the order of DailyMission.Missions, so a mission's index in
        // that list selects its row.
        return MissionsGUI.Instance.MissionElements[TinyData.Instance.DailyMission.Missions.IndexOf(MissionOf(type))];
    }

    [Fact]
    public void TheMissionsScreenShowsEachMissionsProgressAndClaimingACompleteOnePaysItsGemsOnceAndSaves()
    {
        var td = NewGame();
        // Three completions meet the goal of 3, so the row offers Claim, and the single shot shows
        // as "1/50".
        for (int i = 0; i < 3; i++) Consume(AchievementCategoryType.Complete_Level);
        Consume(AchievementCategoryType.Shoot_Normal);
        int premium = td.Premium;
        var mission = MissionOf(AchievementCategoryType.Complete_Level);
        MainMenuTests.MenuScreens();

        MissionsGUI.Show();
        var row = RowOf(AchievementCategoryType.Complete_Level);
        Assert.Equal("Complete 3 days", row.MissionText.text);
        Assert.True(row.MissionClaimButton.gameObject.activeSelf);
        Assert.Equal(mission.Reward.ToString(), row.MissionReward.text);
        Assert.Equal("1/50", RowOf(AchievementCategoryType.Shoot).MissionValue.text);
        Assert.StartsWith("Resets in ", MissionsGUI.Instance.ResetText.text);
        // Claiming twice must pay only once, so the gems end at the old count plus one reward.
        row.Claim();
        row.Claim();

        Assert.True(row.MissionClaimedTick.activeSelf);
        Assert.False(row.MissionClaimButton.gameObject.activeSelf);
        // The values read after ForgetSaves are the ones that the claim stored.
        GameHost.ForgetSaves();
        Assert.Equal(premium + mission.Reward, TinyData.Instance.Premium);
        Assert.True(MissionOf(AchievementCategoryType.Complete_Level).Claimed);
        Assert.False(TinyData.HasClaimableDailMission);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void MissionResetCostsTheSetGemsAndIsRefusedWithoutThem()
    {
        var td = NewGame();
        int price = ProtoLoader<TinySettings>.Instance.DailyRewardResetGem;
        Consume(AchievementCategoryType.Shoot_Normal);
        // Gems are set to exactly the price, so the reset leaves 0 gems and zeroes Shoot.
        td.Premium = price;
        MainMenuTests.MenuScreens();
        MissionsGUI.Show();

        MissionsGUI.Instance.ResetMissions();
        Assert.Equal(0, TinyData.Instance.Premium);
        Assert.Equal(0, MissionOf(AchievementCategoryType.Shoot).CurrentValue);
        Assert.Equal("0/50", RowOf(AchievementCategoryType.Shoot).MissionValue.text);

        Consume(AchievementCategoryType.Shoot_Normal);
        // One gem short: HasEnoughCurrencyForMissionReset is false and TryPurchaseMissionReset
        // opens the shop instead. The gems and the Shoot count of 1 stay as they were.
        TinyData.Instance.Premium = price - 1;
        Assert.False(Store.HasEnoughCurrencyForMissionReset);
        Store.TryPurchaseMissionReset();
        Assert.True(ShopGUI.Instance.IsActive);
        Assert.Equal(price - 1, TinyData.Instance.Premium);
        Assert.Equal(1, MissionOf(AchievementCategoryType.Shoot).CurrentValue);
    }

    [Fact]
    public void AnAchievementCompletesOnceWhenItsCategoryOrAChildReachesItsValueAndPaysGems()
    {
        var td = NewGame();
        var kill = new Achievement { ID = "kill_2", ID4 = (int)AchievementCategoryType.Kill, Value = 2, Reward = 3, Name = new LanguageKey("kill_2"), Description = new LanguageKey("kill_2_description"), PlatformID = new AchievementPlatformID { GoogleID = "kill_2" } };
        var mage = new Achievement { ID = "mage_5", ID4 = (int)AchievementCategoryType.Kill_Goblin_Mage, Value = 5, Reward = 1 };
        // Only two achievements remain: kill_2 on Kill, with value 2 and reward 3, and mage_5 on
        // Kill_Goblin_Mage, with value 5.
        Achievements.Instance.AchievementList.Clear();
        Achievements.Instance.AchievementList.AddRange(new[] { kill, mage });
        int premium = td.Premium;

        // Two mage kills raise Kill_Goblin_Mage, Kill_Goblin and Kill to 2, which completes kill_2
        // but not mage_5. After ForgetSaves, the orc kill raises Kill_Orc to 1 and Kill to 3
        // without completing kill_2 again, so the gems rise by 3 only once.
        Consume(AchievementCategoryType.Kill_Goblin_Mage, 2);
        GameHost.ForgetSaves();
        Consume(AchievementCategoryType.Kill_Orc_Normal);

        td = TinyData.Instance;
        Assert.Equal(2, td.AchievementTypeCount[(int)AchievementCategoryType.Kill_Goblin_Mage]);
        Assert.Equal(2, td.AchievementTypeCount[(int)AchievementCategoryType.Kill_Goblin]);
        Assert.Equal(1, td.AchievementTypeCount[(int)AchievementCategoryType.Kill_Orc]);
        Assert.Equal(3, td.AchievementTypeCount[(int)AchievementCategoryType.Kill]);
        Assert.Equal(new[] { "kill_2" }, td.CompletedAchievements.ToArray());
        Assert.Equal(premium + 3, td.Premium);
        // Exactly one "Reported achievement" status line is logged, for the one completion.
        Assert.Single(GameHost.Log, l => l.Contains("status: Reported achievement"));
        var note = AchievementNotificationGUI.Instance.AchievementGUI;
        Assert.Equal("kill_2", note.AchievementNameText.text);
        Assert.Equal("3", note.AchievementRewardText.text);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void APopUpDisabledWhileShowingStillHidesAndTheNextQueuedAchievementShows()
    {
        NewGame();
        var notifier = AchievementNotificationGUI.Instance;
        AchievementNotificationGUI.Show(new Achievement { ID = "kill_2", Reward = 3, Name = new LanguageKey("kill_2"), Description = new LanguageKey("kill_2_description") });
        // Turning the notifier off and on while kill_2 is shown must not stall the queue. After
        // its Duration, Herp's Duration and a spare second, mage_5 is on screen.
        notifier.gameObject.SetActive(false);
        notifier.gameObject.SetActive(true);
        AchievementNotificationGUI.Show(new Achievement { ID = "mage_5", Reward = 1, Name = new LanguageKey("mage_5"), Description = new LanguageKey("mage_5_description") });

        GameHost.Seconds(notifier.Duration + notifier.Herp.Duration + 1f);

        Assert.Equal("mage_5", notifier.AchievementGUI.AchievementNameText.text);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheAchievementsScreenListsTheAchievementsInView()
    {
        NewGame();
        // Three scout kills show as "3/100" on the first row, ach_kill_100, which has a reward of
        // 5.
        Consume(AchievementCategoryType.Kill_Goblin_Scout, 3);
        MainMenuTests.MenuScreens();

        AchievementsGUI.Show();
        GameHost.Seconds(2f);

        var rows = AchievementsGUI.Instance.ScrollRect.content.GetComponentsInChildren<AchievementElementGUI>();
        Assert.Equal(4, rows.Length); // the rows that fit the 480-high view, 120 each
        Assert.Equal(LanguageManager.Get("ach_kill_100"), rows[0].AchievementNameText.text);
        Assert.Equal("3/100", rows[0].AchievementValueText.text);
        Assert.Equal("5", rows[0].AchievementRewardText.text);
        GameHost.AssertNoErrorLogged();
    }
}
