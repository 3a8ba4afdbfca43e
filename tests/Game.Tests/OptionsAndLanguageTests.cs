/*
 * Checks the options screen, language lookup, progress reset and unlocking every level. Boot
 * starts the host and runs three frames before the options are used, while the language tests only
 * boot. KeysIn walks six data assets by reflection, so the test can require text for every
 * non-empty LanguageKey they hold.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionsAndLanguageTests
{
    static void Boot()
    {
        GameHost.Boot();
        GameHost.Frames(3);
    }

    [Fact]
    public void TheOptionsOpenWithTheSavesSettingsAndTheMusicAndSoundSlidersSetTheVolumesAndAreSaved()
    {
        Boot();
        TinyData.Instance.Music = 0.75f;

        OptionsGUI.Show();
        var options = OptionsGUI.Instance;
        Assert.Equal(0.75f, options.MusicSlider.value);
        // 0.75 shows as "0.8" because the value text has one decimal place.
        Assert.Equal("0.8", options.MusicValue.text);
        Assert.False(options.GameCenter.activeSelf); // shown only while the player is not signed in

        options.OnMusicChanged(0.25f);
        options.OnSoundChanged(0.5f);

        Assert.Equal("0.5", options.SoundValue.text);
        Assert.Equal(0.25f, AudioManager.MusicVolume);
        Assert.Equal(0.5f, AudioManager.SoundEffectsVolume);
        GameHost.ForgetSaves();
        Assert.Equal(0.25f, TinyData.Instance.Music);
        Assert.Equal(0.5f, TinyData.Instance.Sound);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void LanguageKeysTheCodeUsesComeBackAsTheirText()
    {
        GameHost.Boot();

        Assert.Equal("Not enough gold.", LanguageManager.Get("purchase_failed_gold"));
        Assert.Equal("Day 3 completed!", LanguageManager.GetFormat("day_completed", 3));
        Assert.Equal("Buy 50 gems for 0.99?", LanguageManager.Get("purchase_gem_confirmation", 50, 0.99));
        Assert.Equal("Gold", new LanguageKey("gold").Value);
        Assert.Equal("Reward", LanguageManagerGenerated.get_reward_header);
        // A pattern key's Value is one of the five texts that GetPattern returns for it.
        Assert.Contains(new LanguageKey("smith_message") { pattern = true }.Value, LanguageManager.GetPattern("smith_message"));
        Assert.Equal(5, LanguageManager.GetPattern("smith_message").Length);
        var keys = new List<LanguageKey>();
        foreach (string data in new[] { "ItemSettings", "Bows", "Achievements", "Missions", "Tutorials", "Arrows" }) KeysIn(Resources.Load<ScriptableObject>(data), keys, true);
        // A key whose Value equals its Key found no text, since a missing key comes back as
        // itself. Empty keys are left out.
        Assert.Equal(new string[0], keys.FindAll(k => k.Key != "" && k.Value == k.Key).ConvertAll(k => k.Key));
    }

    /// <summary>
    /// Collects the language keys in a loaded asset's fields, its lists and nested classes (not in other assets it names).
    /// </summary>
    static void KeysIn(object data, List<LanguageKey> keys, bool asset = false)
    {
        // Strings are IEnumerable and would otherwise be walked char by char, so they stop here. A
        // Unity Object is walked only when it is the asset passed in, so the assets it refers to
        // are skipped.
        if (data == null || data is string || (data is Object && !asset)) return;
        // Only public instance fields are followed, and value types other than LanguageKey that
        // are not IEnumerable end the walk.
        if (data is LanguageKey key) keys.Add(key);
        else if (data is IEnumerable list) foreach (object item in list) KeysIn(item, keys);
        else if (data.GetType().IsClass)
            foreach (var field in data.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) KeysIn(field.GetValue(data), keys);
    }

    [Fact]
    public void AMissingLanguageKeyComesBackAsTheKeyItself()
    {
        GameHost.Boot();

        Assert.Equal("no_such_key", LanguageManager.Get("no_such_key"));
        Assert.Equal("no_such_key", (string)new LanguageKey("no_such_key"));
    }

    [Fact]
    public void ResetProgressStartsANewSaveAtOnceWhoseNextChestPicksAReward()
    {
        Boot();
        string oldUser = TinyData.Instance.UserID;
        TinyData.Instance.Gold = 12345;
        TinyData.Save();
        Assert.Equal(12345, TinyData.Instance.Gold);

        // ResetProgress gives a new UserID and the platform's start gold at once. A Rewarded chest
        // opened right after still picks one of RewardItems.
        OptionsGUI.Instance.ResetProgress();

        Assert.NotEqual(oldUser, TinyData.Instance.UserID);
        Assert.Equal(TinySettings.Instance.StartGoldByPlatform, TinyData.Instance.Gold);
        Common.RewardPopup(ChestTypeEnum.Rewarded, null, null);
        Assert.Contains(RewardGUI.CurrentReward, TinySettings.Instance.RewardItems);
        GameHost.AssertNoErrorLogged();
        // The reset save still holds the start gold after ForgetSaves.
        GameHost.ForgetSaves();
        Assert.Equal(TinySettings.Instance.StartGoldByPlatform, TinyData.Instance.Gold);
        Assert.Equal("Progress reset successful!", NotificationGUI.Instance.Text.text);
    }

    [Fact]
    public void UnlockAllLevelsGivesSeventyTwoThreeStarLevelsAllTutorialsAndXP()
    {
        Boot();

        OptionsGUI.Instance.OnUnlockAllLevels();

        GameHost.ForgetSaves();
        // All 72 days have three stars and XP is 100000; tutorials 0, 25 and 49 are sampled as
        // completed.
        Assert.Equal(72, TinyData.Instance.CompletedLevels.Count);
        Assert.All(TinyData.Instance.CompletedLevels, l => Assert.Equal(3, l.StarCount));
        Assert.Equal(100000, TinyData.Instance.XP);
        Assert.True(TinyData.IsTutorialCompleted(0) && TinyData.IsTutorialCompleted(25) && TinyData.IsTutorialCompleted(49));
    }
}
