/*
 * Tests the tutorial system at three levels. The first is TinyData's completion bits; the second
 * is TutorialManager's sequence and step rules, driven with bare TutorialElement objects. The
 * third is full scenarios that build scenes through the SaveTests, LevelTests and MainMenuTests
 * helpers and advance time with GameHost. In those scenarios the player is modelled by TapPointed,
 * Shoot and CloseMessage: tap what FingerHintGUI points at, aim, and close messages. Each scenario
 * boots a new save and marks earlier tutorials completed to choose which tutorial is due. Saved
 * completion is checked after GameHost.ForgetSaves, and most scenarios end by asserting that no
 * error was logged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Creates a bare frost-sequence element. The default nextStep of 0 means the following step:
    /// Element(3) leads to step 4, while Element(0, nextStep: 3) jumps to 3.
    /// </summary>
    private static TutorialElement Element(int step, int nextStep = 0, bool isFinal = false)
    {
        var go = new GameObject("TutorialElement");
        // Deactivating before AddComponent keeps Unity from running the component's Awake, so the
        // element is only data for TutorialManager.Completed.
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
        // Id 9 is a second id beside the smith's; id 3 is never marked, so it must read false.
        TutorialManager.MarkTutorialCompleted(9);
        GameHost.ForgetSaves();

        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID));
        Assert.True(TinyData.IsTutorialCompleted(9));
        Assert.False(TinyData.IsTutorialCompleted(3));
        // Removing one id leaves the other bit set, and ResetTutorials clears every bit.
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

        // One star on day 0 is enough to hide sequence 0, the first one.
        data.CompletedLevels[0].StarCount = 1;
        Assert.False(TutorialManager.SequenceCanShow(0));

        // Once frost is marked completed it can't show, and StartSequence on it leaves no tutorial
        // active (-1).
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

        // Step 0 with NextStep 3 jumps to 3, and step 3 with NextStep 0 moves to 4; neither step
        // completes the sequence.
        TutorialManager.Completed(Element(0, nextStep: 3));
        Assert.Equal(3, TutorialManager.CurrentStep);
        TutorialManager.Completed(Element(3));
        Assert.Equal(4, TutorialManager.CurrentStep);
        Assert.False(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Frost_ID));

        // Only the element flagged final ends the sequence: no tutorial stays active and the
        // completion is saved.
        TutorialManager.Completed(Element(4, isFinal: true));
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Frost_ID));
    }

    [Fact]
    public void TheFirstDaysVictoryPointsTheFingerAtTheMenuButtonForTheSmithTutorialAndATapOnItGoesOn()
    {
        var td = SaveTests.BootWithNewSave();
        // The GetNew stat and a play of day 0 make the current level the first day's, whose
        // PostTutorial is the smith tutorial.
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 0);
        Assert.Equal(TutorialManager.Tutorial_Smith_ID, GameControl.CurrentLevel.PostTutorial);

        TinyData.Win(GameControl.CurrentLevel, 3);
        VictoryGUI.Show();
        GameHost.Seconds(20);

        var menuButton = VictoryGUI.Instance.MenuButton;
        var finger = FingerHintGUI.Instance;
        Assert.Equal(TutorialManager.Tutorial_Smith_ID, TutorialManager.ActiveTutorialID);
        // While the smith tutorial points at the menu button, the next-day pulse is expected off
        // and the finger fully visible at the button's viewport point.
        Assert.False(VictoryGUI.Instance.NextDayPulse.enabled);
        Assert.Equal(1f, finger.Group.alpha);
        Assert.True(finger.Finger.color.a >= 1f);
        Assert.Equal(menuButton.GetComponent<TutorialElement>().GetViewPort, finger.cachedRectTransform.anchorMin);

        // The tap moves the tutorial to step 1, and within a second the finger is expected to have
        // faded out.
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
        // With tutorials 0 and 1 marked completed, the frost tutorial can be started directly.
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
            // Arrow button 1 is the element the finger is checked against later; here it gets a
            // Canvas parent.
            g.ArrowButtons[1].transform.SetParent(new GameObject("Canvas").AddComponent<Canvas>().transform);
        }, "ArrowSprites", "ArrowSpritesSelection", "ArrowQuantities", "ArrowQuantityBackgrounds", "ArrowButtons", "ArrowPulseScripts", "BuyIcons", "WarningText", "IngameRewardRT");
        // Messages come from the cached tutorial info, so each assertion compares against a
        // message text's Value.
        var messages = Tutorials.GetCachedInfo(TutorialManager.Tutorial_Frost_ID).Messages;

        TutorialControl.Instance.StartTutorial(TutorialManager.Tutorial_Frost_ID);
        GameHost.Seconds(1);
        var tutorial = TutorialGUI.Instance;
        var message = MessageGUI.Instance;
        // Right after start, neither the aim hint nor the shoot hint shows, and message 0 waits
        // for a tap with its input panel on.
        Assert.Equal(new[] { 0f, 0f }, new[] { tutorial.AimGroup.alpha, tutorial.ShootGroup.alpha });
        Assert.Equal(messages[0].Text.Value, message.Description.text);
        Assert.True(message.InputPanel.activeSelf);

        // Tapping message 0 brings message 1, which has no input panel, while the finger points at
        // arrow slot 1.
        message.InputButton.onClick.Invoke();
        GameHost.Seconds(1);
        Assert.Equal(messages[1].Text.Value, message.Description.text);
        Assert.False(message.InputPanel.activeSelf);
        Assert.Equal(TutorialManager.Tutorial_Frost_ID, TutorialManager.ActiveTutorialID);
        Assert.Equal(1f, FingerHintGUI.Instance.Group.alpha);
        Assert.Equal(ingame.ArrowButtons[1].GetComponent<TutorialElement>().GetViewPort, FingerHintGUI.Instance.cachedRectTransform.anchorMin);

        // Completing the pointed element brings up the aim hint and message 2.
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
        // Both checks must hold before the tap: the finger is fully visible and anchored at the
        // target's viewport point.
        Assert.Equal(1f, FingerHintGUI.Instance.Group.alpha);
        Assert.Equal(pointed.GetComponent<TutorialElement>().GetViewPort, FingerHintGUI.Instance.cachedRectTransform.anchorMin);
        // Without a handler only the onClick listeners run, as for the man, the smith bubble and
        // the tar slot.
        handler?.Invoke();
        pointed.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Taps the menu's first input rect that the finger points at, waits two seconds after the
    /// explosion event, then taps the chosen day's fragment with its OnClick.
    /// </summary>
    static void TapTheManThenADay(int day)
    {
        TapPointed(MainMenuWorldGUI.Instance.InputRects[0]);
        MainMenuAnimationController.Instance.OnExplosion(); // the powder animation's event
        GameHost.Seconds(2);
        var fragment = StoryGUI.Instance.DayFragments[day];
        TapPointed(fragment.ButtonObject, fragment.OnClick);
    }

    [Fact]
    public void ANewPlayersFirstTutorialPointsAtTheManThenAtDayOneWhoseTapStartsTheDayAndCompletesIt()
    {
        SaveTests.BootWithNewSave();
        MainMenuTests.MainMenuScene();
        GameHost.Seconds(1);
        // On a fresh save the main menu makes tutorial 0 active.
        Assert.Equal(0, TutorialManager.ActiveTutorialID);

        TapTheManThenADay(0);
        GameHost.Loaded();
        Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Starting day one ends tutorial 0: no tutorial is active and its completion is saved.
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(0));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AfterDayOnesVictoryTheSmithTutorialLeadsThroughTheSmithsStepsToTheNextDayAndThenTheSmithButtonShows()
    {
        var td = SaveTests.BootWithNewSave();
        // With tutorials 0 and 1 done and a three-star win on day 0, the menu resumes the smith
        // tutorial at step 1, past its victory-screen step.
        TinyData.MarkTutorialCompleted(0);
        TinyData.MarkTutorialCompleted(1);
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 0);
        TinyData.Win(GameControl.CurrentLevel, 3);
        MainMenuTests.MainMenuScene();
        GameHost.Seconds(1);
        Assert.Equal(1, TutorialManager.CurrentStep);

        TapTheManThenADay(1);
        GameHost.Seconds(2); // the camera turns to the smith
        var bubble = SmithBubbleGUI.Instance;
        Assert.Equal(LanguageManager.Get("tutorial_2_0"), bubble.MessageText.text);
        TapPointed(bubble.gameObject);
        var smith = SmithGUI.Instance;
        var message = MessageGUI.Instance;
        // The smith's messages come in key order 1, 9, 2, and each is closed with a tap.
        foreach (int index in new[] { 1, 9, 2 })
        {
            GameHost.Seconds(1);
            Assert.Equal(LanguageManager.Get("tutorial_2_" + index), message.Description.text);
            message.InputButton.onClick.Invoke();
        }
        GameHost.Seconds(1);
        // Message 3 takes a count of 10; pressing and releasing the first arrow item queues
        // exactly 10 smith jobs.
        Assert.Equal(string.Format(LanguageManager.Get("tutorial_2_3"), 10), message.Description.text);
        var e = new PointerEventData(EventSystem.current);
        smith.ArrowItems[0].OnPointerDown(e);
        smith.ArrowItems[0].OnPointerUp(e);
        Assert.Equal(10, td.SmithJobs.Count);
        GameHost.Seconds(1);
        // Speed-up is expected to clear every queued job.
        TapPointed(smith.SpeedUpButtonNode, smith.OnSpeedUp);
        Assert.Empty(td.SmithJobs);
        GameHost.Seconds(1);
        Assert.Equal(LanguageManager.Get("tutorial_2_5"), message.Description.text);
        message.InputButton.onClick.Invoke();
        GameHost.Seconds(1);
        // The store's plus sign opens the purchase screen, and buying there raises the smith level
        // to 1.
        TapPointed(smith.StorePlusSignNode, smith.OnStoreLimitUpgrade);
        GameHost.Seconds(1);
        TapPointed(PurchaseGUI.Instance.BuyButton, PurchaseGUI.Instance.OnBuyButton);
        Assert.Equal(1, td.SmithLevel);
        GameHost.Seconds(1);
        Assert.Equal(LanguageManager.Get("tutorial_2_7"), message.Description.text);
        message.InputButton.onClick.Invoke();
        GameHost.Seconds(1);
        // Next loads Level1, after which the smith tutorial must be saved as completed.
        TapPointed(MenuGUI.Instance.NextButton, MenuGUI.Instance.OnStartGame);
        GameHost.Loaded();
        Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID));

        MainMenuTests.MainMenuScene(); // the next menu visit
        GameHost.Seconds(1);
        // After completion the menu's smith button is expected to show.
        Assert.True(MenuGUI.Instance.SmithButton.activeSelf);
        GameHost.AssertNoErrorLogged();
    }

    /// <summary>
    /// Touches the screen, drags down until the aim goes no further, then up until ready, and lifts.
    /// </summary>
    static void Shoot(System.Func<bool> ready)
    {
        // The finger starts at (700, 400), and a step of -2 drags it down 2 pixels per frame.
        var finger = new Vector2(700, 400);
        float step = -2f;
        Device.Touch(0, finger);
        GameHost.Frames(1);
        // The loop runs at most 1200 frames; the first three frames always drag, and after that
        // ready() can end the loop.
        for (int i = 0; i < 1200 && (i < 3 || !ready()); i++)
        {
            float force = ArrowSpawner.Instance.Force.y;
            Device.Touch(0, finger += new Vector2(0, step));
            GameHost.Frames(1);
            // From the fourth frame, a Force.y that didn't change means the aim is at its limit,
            // so the drag turns upward at 2 pixels per frame.
            if (i > 2 && ArrowSpawner.Instance.Force.y == force) step = 2f;
        }
        Device.Lift(0);
        GameHost.Frames(2);
    }

    /// <summary>
    /// Aims as the tutorial's hint asks: once the aim hint shows, until it says to release.
    /// </summary>
    static void ShootAsTheHintAsks()
    {
        // Waits up to 1200 frames for the aim hint at full alpha, then releases once the message
        // reads release_to_shoot's localized text.
        for (int i = 0; i < 1200 && TutorialGUI.Instance.AimGroup.alpha < 1; i++) GameHost.Frames(1);
        Shoot(() => MessageGUI.Instance.Description.text == LanguageManager.Get("release_to_shoot"));
    }

    /// <summary>
    /// Waits for an in-level tutorial's message (the first tutorial's by default) to ask for a tap, checks its English text and taps it away.
    /// </summary>
    static void CloseMessage(int index, int tutorial = 1)
    {
        var message = MessageGUI.Instance;
        var text = Tutorials.GetCachedInfo(tutorial).Messages[index].Text;
        // Waits up to 1200 frames until the input panel shows together with the expected text.
        for (int i = 0; i < 1200 && !(message.InputPanel.activeSelf && message.Description.text == text.Value); i++) GameHost.Frames(1);
        // Differing from the key shows that the text was looked up, not shown as its raw key.
        Assert.NotEqual(text.Key, message.Description.text);
        message.InputButton.onClick.Invoke();
    }

    [Fact]
    public void ANewPlayersFirstDayRunsItsTutorialFromTheScarecrowThroughTheIntroToTheGoblinsAndThenTheDay()
    {
        SaveTests.BootWithNewSave();
        // On a fresh save the level scene opens with tutorial 1.
        LevelTests.LevelScene();
        CloseMessage(0);
        ShootAsTheHintAsks();
        GameHost.Seconds(1);
        var scareCrow = Object.FindObjectOfType<ScareCrow>();
        // One hinted shot must leave the scarecrow at health 2.
        Assert.Equal(2, scareCrow.Health);

        CloseMessage(2);
        // Later shots reuse the hinted aim, accepting a Force.y within 0.2 of it. Up to six shots,
        // a second apart, are taken until the scarecrow dies.
        float aim = ArrowSpawner.Instance.Force.y;
        for (int i = 0; i < 6 && scareCrow.IsAlive; i++, GameHost.Seconds(1)) Shoot(() => Mathf.Abs(ArrowSpawner.Instance.Force.y - aim) < 0.2f);
        Assert.False(scareCrow.IsAlive);

        CloseMessage(3); // after the intro
        ShootAsTheHintAsks();
        PurchaseGUI.Instance.OnCancelButton(); // no blood
        // Three more hinted shots, then message 8, and no enemy may be left alive.
        for (int i = 0; i < 3; i++) ShootAsTheHintAsks();
        CloseMessage(8);
        Assert.DoesNotContain(Object.FindObjectsOfType<BaseEnemy>(), g => g.IsAlive);

        // Ten seconds later living enemies appear, and tutorial 1 must be saved as completed.
        GameHost.Seconds(10);
        Assert.Contains(Object.FindObjectsOfType<BaseEnemy>(), g => g.IsAlive);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(1));
        GameHost.AssertNoErrorLogged();
    }


    /// <summary>
    /// After the first tutorials, wins day 2 with the level up that enables arrow 1, taps the victory
    /// screen's smith button that the finger points at and builds the main menu scene that it loads.
    /// </summary>
    static TinyData LevelUpAndTapTheSmith(bool bowTutorialDone)
    {
        var td = SaveTests.BootWithNewSave();
        // The flag adds tutorial 5, so either the bow tutorial or the new-arrow tutorial comes
        // next.
        foreach (int id in bowTutorialDone ? new[] { 0, 1, 2, 5 } : new[] { 0, 1, 2 }) TinyData.MarkTutorialCompleted(id);
        // XP sits one below TotalXPForLevel of arrow 1's requirement minus one, so the day's win
        // crosses that total.
        td.XP = TinyData.TotalXPForLevel(Arrows.Instance.ArrowInfos[1].LevelRequirement - 1) - 1;
        GameControl.CurrentStat = LevelStat.GetNew;
        ProgressTests.PlayedDay(td, 1);
        TinyData.Win(GameControl.CurrentLevel, 3);
        VictoryGUI.Show();
        // After 18 seconds of the victory screen, the level-up screen is hidden, and 7 more
        // seconds let the finger reach the smith button.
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
        // The second bow starts unbought; the tutorial itself buys it.
        Assert.False(td.BowList[1].Bought);

        // The taps switch to the bows panel, select bow 1, buy it and switch back, each a second
        // apart.
        TapPointed(smith.LeftPanelTopImage.gameObject, smith.SwitchGUI);
        GameHost.Seconds(1);
        TapPointed(smith.BowItems[1].gameObject, smith.BowItems[1].OnSelect);
        GameHost.Seconds(1);
        TapPointed(smith.BowInformation.BuyButton, smith.BowInformation.Buy);
        GameHost.Seconds(1);
        TapPointed(smith.LeftPanelTopImage.gameObject, smith.SwitchGUI);
        GameHost.Seconds(1);
        // Tutorial_Bow_Produce is set, and message 0 asks for 5 arrows.
        Assert.True(TutorialManager.Tutorial_Bow_Produce);
        Assert.Equal(string.Format(LanguageManager.Get("tutorial_5_0"), 5), MessageGUI.Instance.Description.text);
        var e = new PointerEventData(EventSystem.current);
        // Pressing and releasing arrow item 1, then speeding up, produces the arrows; slot item 1
        // and then equipment slot 0 equip them.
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
        // Finishing the bow tutorial leaves the armour-piercing tutorial as AdditionalTutorial for
        // the level.
        Assert.Equal(TutorialManager.Tutorial_ArmorPiercing_ID, TutorialControl.AdditionalTutorial);
        CommonButtonActions.OnMenuButton();
        GameHost.Loaded();
        MainMenuTests.MainMenuScene(); // the next menu visit
        GameHost.ForgetSaves();
        // These checks use TinyData.Instance as it stands after the next menu visit and
        // ForgetSaves.
        td = TinyData.Instance;
        Assert.True(td.BowList[1].Bought && td.BowList[1].Equipped);
        // Slot 0 holds arrow 1, with 5 in stock.
        Assert.Equal(1, td.SelectedArrows[0]);
        Assert.Equal(5, td.Arrows[1].Quantity);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AMenuVisitWithTheBowTutorialDueTurnsToTheSmithAndPointsAtItsBows()
    {
        var td = SaveTests.BootWithNewSave();
        foreach (int id in new[] { 0, 1, 2 }) TinyData.MarkTutorialCompleted(id);
        // XP at exactly the total for arrow 1's requirement makes the bow tutorial due on this
        // visit.
        td.XP = TinyData.TotalXPForLevel(Arrows.Instance.ArrowInfos[1].LevelRequirement);
        td.BowList[1].Bought = true;
        MainMenuTests.MainMenuScene();
        GameHost.Seconds(2);
        Assert.False(td.BowList[1].Bought); // taken back until the tutorial buys it
        Assert.True(SmithGUI.Instance.IsActive);
        // The visit itself opens the smith at step 1, so the first tap is on the bows switch.
        Assert.Equal(1, TutorialManager.CurrentStep);
        TapPointed(SmithGUI.Instance.LeftPanelTopImage.gameObject, SmithGUI.Instance.SwitchGUI);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AfterALevelUpTheNewArrowTutorialShowsTheArrowsMessageAtTheSmithAndEnds()
    {
        LevelUpAndTapTheSmith(true);
        Assert.True(SmithGUI.Instance.IsActive);
        // With tutorial 5 done, the level-up runs tutorial 25, which shows arrow 1's
        // TutorialMessage.
        Assert.Equal(25, TutorialManager.ActiveTutorialID);
        var message = MessageGUI.Instance;
        Assert.Equal(LanguageManager.Get(Arrows.Instance.ArrowInfos[1].TutorialMessage.Key), message.Description.text);

        // One tap ends tutorial 25 and saves it as completed.
        message.InputButton.onClick.Invoke();
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(25));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheArmourPiercingTutorialPointsAtItsSlotThenAimsAtAWarriorsHeadAndEnds()
    {
        var td = SaveTests.BootWithNewSave();
        TinyData.MarkTutorialCompleted(1);
        td.BowList[0].Equipped = false;
        td.BowList[1].Bought = td.BowList[1].Equipped = true; // as tutorial 5 leaves the player: bow 1, five armour-piercing arrows in slot 0
        td.Arrows[1].Quantity = 5;
        td.SelectedArrows[0] = 1;
        TutorialControl.AdditionalTutorial = TutorialManager.Tutorial_ArmorPiercing_ID; // as tutorial 5's last step sets it
        LevelTests.LevelScene();
        // The first message here belongs to the armour-piercing tutorial, not to tutorial 1.
        CloseMessage(0, TutorialManager.Tutorial_ArmorPiercing_ID);
        GameHost.Seconds(1);
        // The finger points at arrow slot 1; tapping it and taking one hinted shot must complete
        // the tutorial within 3 s.
        TapPointed(IngameGUI.Instance.ArrowButtons[1].gameObject);
        ShootAsTheHintAsks();
        GameHost.Seconds(3);
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_ArmorPiercing_ID));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheTarTutorialPointsTwiceAtTheTarSlotThenAtTheRechargesBuyButtonAndTheDayGoesOn()
    {
        var td = SaveTests.BootWithNewSave();
        while (td.CompletedLevels.Count < 2) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = 2; // day 3, whose tutorial is the tar's
        foreach (int seen in new[] { 0, 1, 2 }) TinyData.MarkTutorialCompleted(seen);
        LevelTests.LevelScene();
        // The tar tutorial's id is 3, and its first message is closed before the pointing steps.
        CloseMessage(0, 3);
        var slot = IngameGUI.Instance.TarAbility.OnClickHandler.gameObject;
        // Steps 0 and 1 point at the tar slot and step 2 at the purchase screen's buy button. Each
        // tap waits for its step and a fully shown finger.
        for (int step = 0; step < 3; step++)
        {
            GameHost.WaitFor(() => TutorialManager.CurrentStep == step && FingerHintGUI.Instance.Group.alpha >= 1);
            if (step < 2) TapPointed(slot);
            else TapPointed(PurchaseGUI.Instance.BuyButton, PurchaseGUI.Instance.OnBuyButton);
        }
        GameHost.Seconds(2);
        Assert.True(TinyData.IsTutorialCompleted(3));
        // Afterwards the spawner can shoot again, so the day goes on.
        Assert.True(ArrowSpawner.Instance.CanShoot);
        GameHost.AssertNoErrorLogged();
    }
}
