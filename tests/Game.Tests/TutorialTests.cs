using UnityEngine;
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
        TutorialManager.DisableAutoContinue = false;
        Assert.Equal(-1, TutorialManager.ActiveTutorialID);
        GameHost.ForgetSaves();
        Assert.True(TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Frost_ID));
    }
}
