using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    private static TutorialElement Element(int step, int nextStep = 0, bool isFinal = false)
    {
        var go = new GameObject("TutorialElement");
        go.SetActive(false);
        var element = go.AddComponent<TutorialElement>();
        element.SequenceID = TutorialManager.Tutorial_Frost_ID;
        element.Step = step;
        element.NextStep = nextStep;
        element.IsFinal = isFinal;
        return element;
    }

    [Fact]
    public void MarkTutorialCompletedSetsItsBitAndSavesIt()
    {
        SaveTests.BootWithNewSave();
        TutorialManager.MarkTutorialCompleted(TutorialManager.Tutorial_Smith_ID);
        TutorialManager.MarkTutorialCompleted(9);
        GameHost.ForgetSaves();

        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID));
        Assert.True(TinyData.IsTutorialCompleted(9));
        Assert.False(TinyData.IsTutorialCompleted(3));
        TinyData.RemoveTutorial(9);
        Assert.False(TinyData.IsTutorialCompleted(9));
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID));
        TinyData.ResetTutorials();
        Assert.False(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID));
    }

    [Fact]
    public void SequenceShowsOnlyUntilCompletedAndTheFirstOneOnlyBeforeAStar()
    {
        var data = SaveTests.BootWithNewSave();
        Assert.True(TutorialManager.SequenceCanShow(0));
        Assert.True(TutorialManager.SequenceCanShow(TutorialManager.Tutorial_Frost_ID));

        data.CompletedLevels[0].StarCount = 1;
        Assert.False(TutorialManager.SequenceCanShow(0));

        TinyData.MarkTutorialCompleted(TutorialManager.Tutorial_Frost_ID);
        Assert.False(TutorialManager.SequenceCanShow(TutorialManager.Tutorial_Frost_ID));
        TutorialManager.StartSequence(TutorialManager.Tutorial_Frost_ID);
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
    }

    [Fact]
    public void StepsAdvanceToNextStepOrTheFollowingOneAndTheFinalStepCompletesTheSequence()
    {
        SaveTests.BootWithNewSave();
        TutorialManager.InitializeSequence(TutorialManager.Tutorial_Frost_ID);
        TutorialManager.PauseAdvance();

        TutorialManager.Completed(Element(0, nextStep: 3));
        Assert.Equal(3, TutorialManager.CurrentStep);
        TutorialManager.Completed(Element(3));
        Assert.Equal(4, TutorialManager.CurrentStep);
        Assert.False(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Frost_ID));

        TutorialManager.Completed(Element(4, isFinal: true));
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Frost_ID));
    }

    [Fact]
    public void TheFirstDaysVictoryPointsTheFingerAtTheMenuButtonForTheSmithTutorialAndATapOnItGoesOn()
    {
        var td = SaveTests.BootWithNewSave();
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 0);
        Assert.Equal(TutorialManager.Tutorial_Smith_ID, GameControl.CurrentLevel.PostTutorial);

        TinyData.Win(GameControl.CurrentLevel, 3);
        VictoryGUI.Show();
        GameHost.Seconds(20);

        var menuButton = VictoryGUI.Instance.MenuButton;
        var finger = FingerHintGUI.Instance;
        Assert.Equal(TutorialManager.Tutorial_Smith_ID, TutorialManager.ActiveTutorialID);
        Assert.False(VictoryGUI.Instance.NextDayPulse.enabled);
        Assert.Equal(1f, finger.Group.alpha);
        Assert.True(finger.Finger.color.a >= 1f);
        Assert.Equal(menuButton.GetComponent<TutorialElement>().GetViewPort, finger.cachedRectTransform.anchorMin);

        menuButton.GetComponent<Button>().onClick.Invoke();
        GameHost.Seconds(1);
        Assert.Equal(1, TutorialManager.CurrentStep);
        Assert.True(finger.Group.alpha <= 0f);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheFrostArrowTutorialShowsItsMessagesPointsAtTheArrowSlotAndThenShowsTheAimHint()
    {
        var td = SaveTests.BootWithNewSave();
        TinyData.MarkTutorialCompleted(0);
        TinyData.MarkTutorialCompleted(1);
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 0);
        // The level scene's own objects that the tutorial uses.
        LevelTests.FromScene<ArrowSpawner>(s => { s.Line.material = new Material((Shader)null); s.TutorialLine.material = new Material((Shader)null); }, "Line", "TutorialLine");
        LevelTests.FromScene<Shooter>();
        LevelTests.FromScene<CameraRotator>(c => c.Rotations = new[] { Quaternion.identity });
        var ingame = LevelTests.FromScene<IngameGUI>(g =>
        {
            g.Pulsing = LevelTests.FromScene<UIAlphaPulsing>(p => p.Target = new GameObject("Target").AddComponent<Image>());
            g.ArrowButtons[1].transform.SetParent(new GameObject("Canvas").AddComponent<Canvas>().transform);
        }, "ArrowSprites", "ArrowSpritesSelection", "ArrowQuantities", "ArrowQuantityBackgrounds", "ArrowButtons", "ArrowPulseScripts", "BuyIcons", "WarningText", "IngameRewardRT");
        var messages = Tutorials.GetCachedInfo(TutorialManager.Tutorial_Frost_ID).Messages;

        TutorialControl.Instance.StartTutorial(TutorialManager.Tutorial_Frost_ID);
        GameHost.Seconds(1);
        var tutorial = TutorialGUI.Instance;
        var message = MessageGUI.Instance;
        Assert.Equal(new[] { 0f, 0f }, new[] { tutorial.AimGroup.alpha, tutorial.ShootGroup.alpha });
        Assert.Equal(messages[0].Text.Value, message.Description.text);
        Assert.True(message.InputPanel.activeSelf);

        message.InputButton.onClick.Invoke();
        GameHost.Seconds(1);
        Assert.Equal(messages[1].Text.Value, message.Description.text);
        Assert.False(message.InputPanel.activeSelf);
        Assert.Equal(TutorialManager.Tutorial_Frost_ID, TutorialManager.ActiveTutorialID);
        Assert.Equal(1f, FingerHintGUI.Instance.Group.alpha);
        Assert.Equal(ingame.ArrowButtons[1].GetComponent<TutorialElement>().GetViewPort, FingerHintGUI.Instance.cachedRectTransform.anchorMin);

        TutorialManager.CompleteCurrentElement();
        GameHost.Seconds(1);
        Assert.Equal(1f, tutorial.AimGroup.alpha);
        Assert.Equal(messages[2].Text.Value, message.Description.text);
        GameHost.AssertNoErrorLogged();
    }

    /// <summary>
    /// The player taps what the finger points at: the handler its button calls, then the button's listeners.
    /// </summary>
    static void TapPointed(GameObject pointed, System.Action handler = null)
    {
        Assert.Equal(1f, FingerHintGUI.Instance.Group.alpha);
        Assert.Equal(pointed.GetComponent<TutorialElement>().GetViewPort, FingerHintGUI.Instance.cachedRectTransform.anchorMin);
        handler?.Invoke();
        pointed.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// After the first tutorials, wins day 2 with the level up that enables arrow 1, taps the victory
    /// screen's smith button that the finger points at and builds the main menu scene that it loads.
    /// </summary>
    static TinyData LevelUpAndTapTheSmith(bool bowTutorialDone)
    {
        var td = SaveTests.BootWithNewSave();
        foreach (int id in bowTutorialDone ? new[] { 0, 1, 2, 5 } : new[] { 0, 1, 2 }) TinyData.MarkTutorialCompleted(id);
        td.XP = TinyData.TotalXPForLevel(Arrows.Instance.ArrowInfos[1].LevelRequirement - 1) - 1;
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 1);
        TinyData.Win(GameControl.CurrentLevel, 3);
        VictoryGUI.Show();
        GameHost.Seconds(18);
        LevelUpGUI.Instance.OnHideButton();
        GameHost.Seconds(7);
        TapPointed(VictoryGUI.Instance.SmithButton, VictoryGUI.Instance.OnSmithButton);
        GameHost.Loaded();
        MainMenuTests.MainMenuScene();
        GameHost.Seconds(2);
        return td;
    }

    [Fact]
    public void TheBowTutorialBuysTheSecondBowMakesAndEquipsFiveArmorPiercingArrowsAndTheBowIsKeptOnTheNextMenuVisit()
    {
        var td = LevelUpAndTapTheSmith(false);
        var smith = SmithGUI.Instance;
        Assert.True(smith.IsActive);
        Assert.Equal(TutorialManager.Tutorial_Bow_ID, TutorialManager.ActiveTutorialID);
        Assert.False(td.BowList[1].Bought);

        TapPointed(smith.LeftPanelTopImage.gameObject, smith.SwitchGUI);
        GameHost.Seconds(1);
        TapPointed(smith.BowItems[1].gameObject, smith.BowItems[1].OnSelect);
        GameHost.Seconds(1);
        TapPointed(smith.BowInformation.BuyButton, smith.BowInformation.Buy);
        GameHost.Seconds(1);
        TapPointed(smith.LeftPanelTopImage.gameObject, smith.SwitchGUI);
        GameHost.Seconds(1);
        Assert.True(TutorialManager.Tutorial_Bow_Produce);
        Assert.Equal(string.Format(LanguageManager.Get("tutorial_5_0"), 5), MessageGUI.Instance.Description.text);
        var e = new PointerEventData(EventSystem.current);
        smith.ArrowItems[1].OnPointerDown(e);
        smith.ArrowItems[1].OnPointerUp(e);
        GameHost.Seconds(1);
        TapPointed(smith.SpeedUpButtonNode, smith.OnSpeedUp);
        GameHost.Seconds(1);
        TapPointed(smith.SlotItems[1].gameObject, () => smith.SlotItems[1].OnPointerClick(e));
        GameHost.Seconds(1);
        EquipmentGUI.Instance.SlotItems[0].OnPointerClick(e);
        GameHost.Seconds(1);
        TapPointed(MenuGUI.Instance.NextButton, MenuGUI.Instance.OnStartGame);
        GameHost.Loaded();

        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Bow_ID));
        Assert.Equal(TutorialManager.Tutorial_ArmorPiercing_ID, TutorialControl.AdditionalTutorial);
        CommonButtonActions.OnMenuButton();
        GameHost.Loaded();
        MainMenuTests.MainMenuScene(); // the next menu visit
        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.True(td.BowList[1].Bought && td.BowList[1].Equipped);
        Assert.Equal(1, td.SelectedArrows[0]);
        Assert.Equal(5, td.Arrows[1].Quantity);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AfterALevelUpTheNewArrowTutorialShowsTheArrowsMessageAtTheSmithAndEnds()
    {
        LevelUpAndTapTheSmith(true);
        Assert.True(SmithGUI.Instance.IsActive);
        Assert.Equal(25, TutorialManager.ActiveTutorialID);
        var message = MessageGUI.Instance;
        Assert.Equal(LanguageManager.Get(Arrows.Instance.ArrowInfos[1].TutorialMessage.Key), message.Description.text);

        message.InputButton.onClick.Invoke();
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(25));
        GameHost.AssertNoErrorLogged();
    }
}
