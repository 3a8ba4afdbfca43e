using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootRunsTheLaunchChainAndLoadsTheFirstSceneAfterTheLaunchScene()
    {
        GameHost.Boot();
        GameHost.Frames(3);

        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(StorageManager.Serializers);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception"));
    }
}
