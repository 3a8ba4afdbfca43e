using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    [Fact]
    public void TheBackKeyInTheMainMenuOpensTheExitDialog()
    {
        GameHost.Boot();
        SceneManager.LoadScene("Main_menu");
        GameHost.Frames(3);
        Assert.False(AndroidExitGUI.Initialized);

        Device.Press(KeyCode.Escape);
        Device.Release(KeyCode.Escape);
        GameHost.Frames(2);

        Assert.True(AndroidExitGUI.Initialized);
        Assert.True(AndroidExitGUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception"));
    }
}
