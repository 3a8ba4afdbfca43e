using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void TheBackKeyInTheMainMenuOpensTheExitDialogAndCancelClosesIt()
    {
        GameHost.Boot();
        GameManager.LoadLevel("Main_menu");
        GameHost.Loaded();
        Assert.NotNull(Object.FindObjectOfType<AndroidInputChecker>());
        Assert.False(AndroidExitGUI.Initialized);

        Device.Press(KeyCode.Escape);
        Device.Release(KeyCode.Escape);
        GameHost.Frames(2);
        var exit = AndroidExitGUI.Instance;
        Assert.True(AndroidExitGUI.Initialized && exit.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        exit.OnCancelButton();
        Assert.False(exit.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception"));
    }
}
