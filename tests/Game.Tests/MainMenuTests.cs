using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void StartGameNeedsAnArrowThenLoadsTheStorysSceneAndALockedStoryStaysClosed()
    {
        ShopTests.BootWithData();
        var td = TinyData.Instance;
        td.Arrows.ForEach(a => a.Quantity = 0);

        MenuGUI.Instance.OnStartGame();
        Assert.Equal(LanguageManager.Get("no_normal_arrow"), ShopTests.Notification);
        Assert.False(GameManager.isLoadingLevel);

        var world = LevelTests.FromScene<MainMenuWorldGUI>("ManBubble", "ManText", "DwarfBubble", "DwarfText", "ElfBubble", "ElfText",
            "ManCompletedText", "DwarfCompletedText", "DwarfLock", "ElfCompletedText", "ElfLock");
        LevelTests.FromScene<MainMenuAnimationController>("ManAnimation", "DwarfAnimation", "ManBows", "DwarfBows", "ElfBows");
        // Its RalroRoAwake stops at MenuGUI.Show without the MenuGUI prefab, so it is left unawoken.
        var go = new GameObject("MainMenuControl");
        go.SetActive(false);
        var control = go.AddComponent<MainMenuControl>();
        control.OpenStoryAsDwarf();
        Assert.Equal(0, td.SelectedSetting);
        Assert.Equal(LanguageManager.Get("menu_error_onlymanavailable"), world.DwarfText.text);

        td.Arrows[0].Quantity = 1;
        MenuGUI.Instance.OnStartGame();
        GameHost.Loaded();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception"));
    }
}
