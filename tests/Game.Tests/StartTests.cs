/*
 * Exercises game start-up through the GameHost harness. After a boot and three frames, the game
 * must be at build index 1 with serializers ready and no logged error. A Logo must fade and then
 * hand over to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootRunsTheLaunchChainAndLoadsTheFirstSceneAfterTheLaunchScene()
    {
        GameHost.Boot();
        GameHost.Frames(3);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(StorageManager.Serializers);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void LogoFadesInAndOutThenLoadsTheMainMenu()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        var logo = new GameObject("Logo", typeof(Image)).AddComponent<Logo>();
        logo.LogoImage = logo.GetComponent<Image>();
        logo.FadeDuration = 0.5f;
        logo.WaitDuration = 0.5f;

        // At 0.75 s the 0.5 s fade-in is over and the 0.5 s wait is not, so full alpha is
        // expected; one more second covers the rest.
        GameHost.Seconds(0.75f);
        Assert.Equal(1f, logo.LogoImage.color.a);
        GameHost.Seconds(1f);
        GameHost.Loaded();

        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
        Assert.False(GameManager.isLoadingLevel);
    }
}
