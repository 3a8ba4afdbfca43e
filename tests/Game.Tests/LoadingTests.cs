/*
 * Covers GameManager's scene loading and its pause and time-scale control. Each load, whether by
 * name, by build index or after an unscaled wait, is followed by GameHost.Loaded, which runs
 * frames until the load ends. The pause tests check that pauses do not stack, that a new pause
 * cuts a fading resume, and that modifiers multiply into Time.timeScale until a load resets them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadLevelSavesPreloadsActivatesTheSceneAndEndsLoading()
    {
        var data = SaveTests.BootWithNewSave();
        data.Gold = 999;
        string userId = data.UserID;
        bool started = false;
        // The hook is restored straight after the call, so the flag proves the hook runs inside
        // LoadLevel, and later tests never inherit it.
        System.Action before = GameManager.OnLevelLoadStarted;
        GameManager.OnLevelLoadStarted = () => started = true;

        GameManager.LoadLevel("Main_menu");
        GameManager.OnLevelLoadStarted = before;
        Assert.True(started);
        Assert.True(LoadingHandler.IsLoading);
        GameHost.Loaded();

        Assert.False(GameManager.isLoadingLevel);
        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("Loading").isLoaded);
        Assert.Equal("Main_menu", GameManager.NextScene);
        Assert.Contains("Log: Finished: TinySettings", GameHost.Log);
        Assert.Contains(GameHost.Log, l => l.StartsWith("Log: Finished: " + TinyCloud.Instance));
        GameHost.AssertNoErrorLogged();
        // Reading the save back from disk shows the load stored gold 999 and kept the user ID.
        GameHost.ForgetSaves();
        Assert.Equal(999, TinyData.Instance.Gold);
        Assert.Equal(userId, TinyData.Instance.UserID);
    }

    [Fact]
    public void LoadLevelByBuildIndexActivatesTheSceneOfThatIndex()
    {
        SaveTests.BootWithNewSave();

        GameManager.LoadLevel(3);
        GameHost.Loaded();

        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadLevelWithAWaitRunsTheActionAndLoadsAfterUnscaledSecondsEvenWhilePaused()
    {
        SaveTests.BootWithNewSave();
        // The game is paused first, so only unscaled time can advance the wait.
        GameManager.Pause();
        bool acted = false;

        GameManager.LoadLevel("Main_menu", 1f, () => acted = true);
        // At 0.8 s of a 1 s wait, the action has not run and the Loading scene is not yet open.
        GameHost.Seconds(0.8f);
        Assert.True(GameManager.isLoadingLevel);
        Assert.False(acted);
        Assert.False(SceneManager.GetSceneByName("Loading").isLoaded);
        GameHost.Loaded();

        Assert.True(acted);
        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
        Assert.False(GameManager.IsPaused);
    }

    [Fact]
    public void PauseDuringAFadingResumeKeepsTheGamePaused()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        GameManager.SetDefault();
        GameManager.Pause();
        GameManager.Resume(1f);
        GameHost.Seconds(0.5f);

        // Pausing halfway through a one-second fading resume must stop the fade, leaving time
        // scale at 0.
        GameManager.Pause();
        GameHost.Seconds(1f);
        Assert.True(GameManager.IsPaused);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseResumeAndTimeScaleModifiersMultiply()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        GameManager.SetDefault();
        int pauses = 0;
        System.Action onPause = () => pauses++;
        GameManager.OnPause += onPause;

        GameManager.Pause();
        // The second Pause fires no OnPause, and a modifier added while paused shows only after
        // Resume.
        GameManager.Pause();
        GameManager.AddTimeScaleModifier(7, 0.5f);
        Assert.True(GameManager.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, pauses);
        GameManager.Resume();
        Assert.False(GameManager.IsPaused);
        Assert.Equal(0.5f, Time.timeScale);

        // Modifiers multiply: 0.25 times 2 = 0.5. Removing 8 leaves 0.25, removing the absent 9 is
        // ignored, and adding 7 again throws.
        GameManager.ChangeTimeScaleModifier(7, 0.25f);
        GameManager.ChangeTimeScaleModifier(8, 2f);
        Assert.Equal(0.5f, Time.timeScale);
        GameManager.RemoveTimeScaleModifier(8);
        GameManager.RemoveTimeScaleModifier(9);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Throws<System.ArgumentException>(() => GameManager.AddTimeScaleModifier(7, 1f));

        GameManager.LerpTimeModifier(7, 0.25f, 1f, 1f);
        GameHost.Seconds(0.5f);
        Assert.InRange(Time.timeScale, 0.3f, 0.95f);
        GameHost.Seconds(0.6f);
        Assert.Equal(1f, Time.timeScale);

        GameManager.Pause();
        // IsPaused stays true while the timed resume climbs, until its fade ends.
        GameManager.Resume(1f);
        GameHost.Seconds(0.5f);
        Assert.True(GameManager.IsPaused);
        Assert.InRange(Time.timeScale, 0.1f, 0.9f);
        GameHost.Seconds(0.6f);
        Assert.False(GameManager.IsPaused);
        Assert.Equal(1f, Time.timeScale);

        GameManager.AddTimeScaleModifier(8, 0.5f);
        GameManager.Pause();
        // The load clears the pause and modifier 8, so time scale returns to 1.
        GameManager.LoadLevel("Main_menu");
        GameHost.Loaded();
        Assert.False(GameManager.IsPaused);
        Assert.Equal(1f, Time.timeScale);
        GameManager.OnPause -= onPause;
    }
}
