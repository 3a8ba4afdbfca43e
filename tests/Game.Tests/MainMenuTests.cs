/*
 * Builds the main menu scene in code and checks what it shows and where its buttons lead.
 * MainMenuScene creates each scene object through LevelTests.FromScene in a fixed order. It wires
 * the man's input and the smith bubble through Tapped, which adds a Button and one TutorialElement
 * per Step, and returns the world GUI whose texts the tests read. Each test calls
 * NewGameAfterTheFirstTutorials first and may edit the save before MainMenuScene, so the menu is
 * built from the edited values. MissionTests also calls MenuScreens on its own, to get the
 * missions and achievements screens without the rest of the menu.
 */
using System.Collections.Generic;
using ParallaxManagement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// The main menu scene's missions and achievements screens (they have no PrefabName: the
    /// scene holds them), placed as its load would.
    /// </summary>
    internal static void MenuScreens()
    {
        Object.Instantiate(Resources.Load("GUI/Menu/MissionsGUI"));
        Object.Instantiate(Resources.Load("GUI/Menu/AchievementsGUI"));
    }

    /// <summary>
    /// Builds the main menu scene's own objects as its load would; MainMenuControl awakes before the camera, which
    /// looks at the screen that the control chose (MainMenuControl.FirstScreenSmith).
    /// </summary>
    internal static MainMenuWorldGUI MainMenuScene()
    {
        // The man's input (a tap opens his story) holds tutorial 0's step 0, which starts it, and the smith tutorial's step 1;
        // the smith's bubble (a tap opens the smith) draws the smith tutorial's step 3.
        var world = LevelTests.FromScene<MainMenuWorldGUI>(w => w.InputRects = new List<GameObject> { Tapped(w.gameObject.AddComponent<Canvas>(), new GameObject("ManInput"),
            () => MainMenuControl.Instance.OpenStoryAsMan(), Step(0, 0), Step(TutorialManager.Tutorial_Smith_ID, 1)) }, "ManBubble", "ManText", "DwarfBubble", "DwarfText",
            "ElfBubble", "ElfText", "ManCompletedText", "DwarfCompletedText", "DwarfLock", "ElfCompletedText", "ElfLock");
        // Uses the Canvas that the world's FromScene call added, so this call must come after it.
        // Finger | Message with index 0 gives the smith tutorial's step 3 a message as well as a
        // finger, and MessageDrawer makes the bubble itself draw that message.
        LevelTests.FromScene<SmithBubbleGUI>(b => Tapped(world.GetComponent<Canvas>(), b.gameObject, () => MainMenuControl.Instance.OpenSmith(), Step(TutorialManager.Tutorial_Smith_ID, 3,
            TutorialElementTypeEnum.Finger | TutorialElementTypeEnum.Message, 0)).GetComponent<TutorialElement>().MessageDrawer = b.gameObject,
            "AdditionalImageObject", "AdditionalImage", "Fill", "MessageText", "Herp");
        LevelTests.FromScene<BillboardManager>();
        LevelTests.FromScene<MainMenuAnimationController>("ManAnimation", "DwarfAnimation", "ManBows", "DwarfBows", "ElfBows");
        LevelTests.FromScene<PostEffectManager>(p => p.PanelSettings = new PostEffectSetting(), "SourceCameras", "RenderCamera", "BackgroundTextures", "CanvasGO");
        MenuScreens();
        // Must stay ahead of the MenuCamera call below, because the camera reads the screen that
        // this control picks when it wakes.
        LevelTests.FromScene<MainMenuControl>();
        LevelTests.FromScene<MenuCamera>(c =>
        {
            // Both arrays list the characters' transform first and the blacksmith's second, and
            // they have equal lengths.
            c.CameraTransforms = new[] { new GameObject("CharactersCameraPosition").transform, new GameObject("BlackSmithCameraPosition").transform };
            c.LookAtTransforms = new[] { new GameObject("CharactersLookAt").transform, new GameObject("BlackSmithLookAt").transform };
            c.TreeMotionRenderer = new GameObject("TreeMotion").AddComponent<Renderer>();
            // The Material is built from a null shader only so that sharedMaterial is not null on
            // the bare renderer.
            c.TreeMotionRenderer.sharedMaterial = new Material((Shader)null);
            c.TreeMotionScroller = c.TreeMotionRenderer.gameObject.AddComponent<OffsetScroller>();
            c.TreeMotionScroller.Renderer = c.TreeMotionRenderer;
        }, "ParallaxScript");
        return world;
    }

    /// <summary>
    /// A step of a menu tutorial that a scene object holds.
    /// </summary>
    static System.Action<TutorialElement> Step(int sequence, int step, TutorialElementTypeEnum type = TutorialElementTypeEnum.Finger, int message = -1)
    {
        // MessageID always takes the sequence number, so a step's message comes from its own
        // tutorial. The default of -1 goes with finger-only steps, while the smith bubble's
        // Message step passes 0.
        return e => { e.SequenceID = sequence; e.Step = step; e.Type = type; e.MessageID = sequence; e.MessageIndex = message; };
    }

    /// <summary>
    /// A scene object on the main menu's world canvas that the player taps (its button calls the handler, as the scene wires
    /// it) and its tutorial steps.
    /// </summary>
    static GameObject Tapped(Canvas canvas, GameObject go, UnityAction handler, params System.Action<TutorialElement>[] steps)
    {
        go.transform.SetParent(canvas.transform);
        go.AddComponent<Button>().onClick.AddListener(handler);
        // Each step adds its own TutorialElement, so the man's input, which has two steps, carries
        // two components. GetComponent on the smith bubble finds its single element.
        foreach (var step in steps) step(go.AddComponent<TutorialElement>());
        return go;
    }

    static TinyData NewGameAfterTheFirstTutorials()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        for (int i = 0; i < 3; i++) TinyData.MarkTutorialCompleted(i);
        // Clearing FirstScreenSmith makes MainMenuControl open on the characters' screen rather
        // than the smith's.
        MainMenuControl.FirstScreenSmith = false;
        return TinyData.Instance;
    }


    [Fact]
    public void TheMenuOpensWithItsButtonsAndTheSavesGoldGemsAndLevelWhoseButtonOpensTheExperience()
    {
        var td = NewGameAfterTheFirstTutorials();
        td.Gold = 1234;
        td.Premium = 56;
        // Seven XP past TotalXPForLevel(0) is level index 1, since LevelForXP reaches 1 exactly at
        // that total. The bar shows that as "2", with "7" as the progress into it, and
        // NextLevelText then shows XPForLevel(1), the span of that level.
        td.XP = TinyData.TotalXPForLevel(0) + 7;

        MainMenuScene();
        GameHost.Seconds(1f);

        var stat = MenuStatGUI.Instance;
        Assert.Equal("1234", stat.GoldText.text);
        Assert.Equal("56", stat.PremiumText.text);
        Assert.Equal("2", stat.LevelLevelText.text);
        Assert.Equal("7", stat.LevelNumberText.text);
        Assert.True(MenuGUI.Instance.SmithButton.activeSelf);
        Assert.False(MenuGUI.Instance.MenuButton.activeSelf);
        Assert.True(MenuGUI.Instance.BottomPanel.OpenInputField.activeSelf);

        stat.ShowExperience();
        GameHost.Seconds(1f);
        Assert.True(ExperienceGUI.Instance.IsActive);
        Assert.Equal("2", ExperienceGUI.Instance.LevelText.text);
        Assert.Equal("7", ExperienceGUI.Instance.CurrentXPText.text);
        Assert.Equal(TinyData.XPForLevel(1).ToString(), ExperienceGUI.Instance.NextLevelText.text);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheLevelAndStatButtonsThatADaysEndScreenLockedWorkAgainInTheMenu()
    {
        NewGameAfterTheFirstTutorials();
        MenuStatGUI.Show(false); // as the victory or game over screen shows the bars
        GameHost.Seconds(1f);

        // The scene is built after Show(false) locked the bars, and building it must make every
        // left button interactable again.
        MainMenuScene();
        GameHost.Seconds(1f);
        Assert.All(MenuStatGUI.Instance.LeftButtons, b => Assert.True(b.IsInteractable()));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void ChoosingTheManOpensHisTwentyFourDaysWithTheFirstOpenAndItsDayStartsTheLevel()
    {
        NewGameAfterTheFirstTutorials();
        MainMenuScene();

        MainMenuControl.Instance.OpenStoryAsMan();
        MainMenuAnimationController.Instance.OnExplosion(); // the powder animation's event
        GameHost.Seconds(2f);

        var story = StoryGUI.Instance;
        Assert.True(story.BackAllowed);
        // Twenty-four days: day 1 is open (its image is not LockSprite), while day 2 shows the
        // lock and no first star.
        Assert.Equal(24, story.DayFragments.Count);
        Assert.Equal("Day 1", story.DayFragments[0].DayText.text);
        Assert.Equal("Day 24", story.DayFragments[23].DayText.text);
        Assert.NotSame(story.LockSprite, story.DayFragments[0].LevelImage.sprite);
        Assert.Same(story.LockSprite, story.DayFragments[1].LevelImage.sprite);
        Assert.False(story.DayFragments[1].Stars[0].gameObject.activeSelf);

        // Day 1 of the man's story loads Level1, the scene for setting 0.
        story.DayFragments[0].OnClick();
        GameHost.Loaded();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void StartGameNeedsAnArrowThenLoadsTheStorysSceneBehindTheLoadingMaskAndALockedStoryStaysClosed()
    {
        var td = NewGameAfterTheFirstTutorials();
        // With every arrow stock at zero, OnStartGame shows the no_normal_arrow notice and starts
        // no load.
        td.Arrows.ForEach(a => a.Quantity = 0);
        var world = MainMenuScene();

        MenuGUI.Instance.OnStartGame();
        Assert.Equal(LanguageManager.Get("no_normal_arrow"), NotificationGUI.Instance.Text.text);
        Assert.False(GameManager.isLoadingLevel);

        // A fresh save has too few completed days for the dwarf story, so SelectedSetting stays 0
        // and the dwarf's text shows the man-only message.
        MainMenuControl.Instance.OpenStoryAsDwarf();
        Assert.Equal(0, td.SelectedSetting);
        Assert.Equal(LanguageManager.Get("menu_error_onlymanavailable"), world.DwarfText.text);

        // One normal arrow is enough. The loop below then steps frame by frame until the Loading
        // scene is active.
        td.Arrows[0].Quantity = 1;
        MenuGUI.Instance.OnStartGame();
        while (SceneManager.GetActiveScene().name != "Loading") GameHost.Frames(1);
        var mask = ((GameObject)Object.Instantiate(Resources.Load("GUI/Menu/LoadingMaskGUI"))).GetComponent<LoadingGUIInternal>(); // the Loading scene's own object
        GameHost.Loaded();

        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // By the time Level1 is active, the Loading scene's mask has become
        // LoadingHandler.Interface and has faded to an alpha of 0 or below.
        Assert.Same(mask, LoadingHandler.Interface);
        Assert.Equal("Loading...", mask.LoadingText.text);
        Assert.True(mask.CGroup.alpha <= 0f);
        GameHost.AssertNoErrorLogged();
    }
}
