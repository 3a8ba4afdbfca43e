/*
 * Tests of the TinyData save life cycle: a new save is created, written with TinyData.Save or
 * StorageManager.Set, dropped with GameHost.ForgetSaves and read back through TinyData.Instance.
 * Each test starts with BootWithNewSave, which fills the bow list when Bows has none. The tests
 * cover a round trip through ProtobufSerializerV2, unreadable and empty files, migration of an old
 * version, and the one-time version-4 compensation that MainMenuControl offers.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Boots and returns a new TinyData. OnCreateNew reads Bows.BowInfos[0]; without a Bows asset in
    /// Resources the test sets the bow list here.
    /// </summary>
    internal static TinyData BootWithNewSave()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        // A null list and an empty list both count as missing; fifteen bows with 20 normal arrows
        // each cover every index the tests read, up to BowList[10].
        if (Bows.Instance.BowInfos == null || Bows.Instance.BowInfos.Count == 0)
        {
            var bows = new List<BowInfo>();
            for (int i = 0; i < 15; i++) bows.Add(new BowInfo { NormalArrowQuantity = 20 });
            Bows.Instance.BowInfos = bows;
        }
        return TinyData.Instance;
    }

    [Fact]
    public void NewSaveIsChangedSavedThroughProtoSerializerAndLoadedBack()
    {
        var data = BootWithNewSave();
        // No file exists yet, so the instance is built in memory and HasSave stays false until
        // Save.
        Assert.False(TinyData.HasSave());
        Assert.Equal(TinySettings.Instance.StartGemByPlatform, data.Premium);
        Assert.Equal(TinyData.VERSION_NUMBER, data.OriginalVersion);
        Assert.Equal(TinyData.VERSION_NUMBER, data.Version);
        Assert.Equal(ProtoLoader<TinySettings>.Instance.RewardItems.Count, data.ChestPriorty.Count);
        Assert.IsType<ProtobufSerializerV2>(StorageManager.GetSerializerForType(typeof(TinyData)));

        // Each change touches a different nested part of the save, so the round trip covers
        // fields, lists, arrays and the daily missions.
        data.Gold = 4321;
        data.CompletedLevels[0].StarCount = 2;
        data.Arrows[2].Quantity = 9;
        data.CompletedAchievements.Add("first_blood");
        data.AchievementTypeCount[(int)AchievementCategoryType.Kill_Goblin] = 7;
        data.DailyMission.Missions[1].CurrentValue = 3;
        TinyData.Save();
        // ForgetSaves drops the cached instance, so the next Instance access deserializes the
        // file; that is why loaded is a different object.
        GameHost.ForgetSaves();

        var loaded = TinyData.Instance;
        Assert.NotSame(data, loaded);
        Assert.True(TinyData.HasSave());
        Assert.Equal(data.UserID, loaded.UserID);
        Assert.Equal(4321, loaded.Gold);
        Assert.Equal(2, loaded.CompletedLevels[0].StarCount);
        Assert.Equal(ArrowType.Frozen, loaded.Arrows[2].Type);
        Assert.Equal(9, loaded.Arrows[2].Quantity);
        Assert.Contains("first_blood", loaded.CompletedAchievements);
        Assert.Equal(7, loaded.AchievementTypeCount[(int)AchievementCategoryType.Kill_Goblin]);
        Assert.Equal(3, loaded.DailyMission.Missions[1].CurrentValue);
        // Fields left alone are checked as well: no arrow is selected (-1 in both slots) and bow
        // 10 is equipped.
        Assert.Equal(new[] { -1, -1 }, loaded.SelectedArrows);
        Assert.True(loaded.BowList[10].Equipped);
    }

    [Fact]
    public void UnreadableOrBlankSaveFileGivesANewSaveAndIsLeftUntilTheNextSave()
    {
        var first = BootWithNewSave();
        TinyData.Save();
        string file = StorageManager.GetFileName(typeof(TinyData));

        // When the serializer cannot read these five bytes, loading logs an "Error message:" line
        // and creates a new save with a new UserID, and the file keeps its five bytes.
        File.WriteAllBytes(file, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
        GameHost.ForgetSaves();
        var fresh = TinyData.Instance;
        Assert.NotEqual(first.UserID, fresh.UserID);
        Assert.Contains(GameHost.Log, l => l.StartsWith("Error: Error message:"));
        Assert.Equal(5, File.ReadAllBytes(file).Length);

        // TryLoad returns false on this file and leaves the ref argument unchanged.
        object untouched = "kept";
        Assert.False(ProtobufSerializerV2.Instance.TryLoad(typeof(TinyData), ref untouched, file));
        Assert.Equal("kept", untouched);

        // An empty file also gives a new save, but no error is logged.
        File.WriteAllBytes(file, new byte[0]);
        GameHost.Log.Clear();
        GameHost.ForgetSaves();
        Assert.NotEqual(fresh.UserID, TinyData.Instance.UserID);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Error"));

        // Once saved, the new data replaces the bad file and survives the next reload.
        string id = TinyData.Instance.UserID;
        TinyData.Save();
        GameHost.ForgetSaves();
        Assert.Equal(id, TinyData.Instance.UserID);
    }

    [Fact]
    public void OldSaveIsMigratedOnLoadAndACurrentOneIsNot()
    {
        BootWithNewSave();
        // Version 0 makes this an old save, so reading it back after ForgetSaves migrates it.
        var old = new TinyData { Version = 0, UserID = "old", TutorialSeen = new List<int> { 1, 3 } };
        StorageManager.Set(old, forceSave: true);
        GameHost.ForgetSaves();

        var migrated = TinyData.Instance;
        // Migration raises Version, sets BalanceModifier to 100 and empties TutorialSeen while
        // tutorials 1 and 3 still count as completed. It also gives each reward item a chest
        // priority of 10 and copies UserID into Global.UserId.
        Assert.Equal(TinyData.VERSION_NUMBER, migrated.Version);
        Assert.Equal(100, migrated.BalanceModifier);
        Assert.Empty(migrated.TutorialSeen);
        Assert.True(TinyData.IsTutorialCompleted(1) && TinyData.IsTutorialCompleted(3));
        Assert.False(TinyData.IsTutorialCompleted(2));
        Assert.Equal(ProtoLoader<TinySettings>.Instance.RewardItems.Count, migrated.ChestPriorty.Count);
        Assert.All(migrated.ChestPriorty, p => Assert.Equal(10, p));
        Assert.Equal("old", Global.UserId);

        // A save already at VERSION_NUMBER keeps BalanceModifier 50 and an empty ChestPriorty, so
        // no migration runs on it.
        var current = new TinyData { Version = TinyData.VERSION_NUMBER, BalanceModifier = 50 };
        StorageManager.Set(current, forceSave: true);
        GameHost.ForgetSaves();
        Assert.Equal(50, TinyData.Instance.BalanceModifier);
        Assert.Empty(TinyData.Instance.ChestPriorty);
    }

    [Fact]
    public void Version4CompensationIsOfferedToOlderPlayersAndPaysFiftyGemsOnce()
    {
        var data = BootWithNewSave();
        // The object is made inactive before AddComponent, so Unity does not run Awake or Start;
        // CheckForCompensation is then invoked by reflection.
        var menuObject = new GameObject("MainMenuControl");
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<MainMenuControl>();
        var check = typeof(MainMenuControl).GetMethod("CheckForCompensation", BindingFlags.Instance | BindingFlags.NonPublic);

        // A new save's OriginalVersion equals VERSION_NUMBER, so the check creates no compensation
        // window.
        check.Invoke(menu, null);
        Assert.False(Version4CompensationGUI.Initialized);

        // An OriginalVersion of 3 marks an older player, and the check opens the window.
        data.OriginalVersion = 3;
        int premium = data.Premium;
        check.Invoke(menu, null);
        var gui = Version4CompensationGUI.Instance;
        Assert.True(gui.IsActive);

        // Yes adds Amount gems and records COMPENSATION_ID as collected; the reload shows both
        // were saved.
        gui.OnYesButton();
        GameHost.ForgetSaves();
        Assert.Equal(premium + Version4CompensationGUI.Amount, TinyData.Instance.Premium);
        Assert.True(TinyData.Instance.IsCompensationCollected(Version4CompensationGUI.COMPENSATION_ID));

        // After collection the check leaves the window closed, and pressing Yes again adds
        // nothing.
        gui.Inactivate();
        check.Invoke(menu, null);
        Assert.False(gui.IsActive);
        gui.OnYesButton();
        Assert.Equal(premium + Version4CompensationGUI.Amount, TinyData.Instance.Premium);
        GameHost.AssertNoErrorLogged();
    }
}
