/*
 * Runs tutorial sequences as global static state: ActiveTutorialID names the running sequence (-1
 * for none) and CurrentStep the step within it. StartSequence sets both, collects the canvases,
 * finds the scene element for that step and locks the other UI. Each element's Complete calls
 * Completed, which advances the step. It then searches for the next element or, after a final
 * step, unlocks the UI and saves completion. FindNextItem retries on a timer while the next
 * element is not yet in the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RalroRo.Extensions;
using RalroRo;
using RalroRo.Attributes;
using System.Collections.Generic;

[RalroRoSingleton(DontDestroyOnLoad = true)]
public class TutorialManager : RalroRoSingleton<TutorialManager>
{
    /// <summary>
    /// Names ending in _ID hold either a sequence ID (Smith, Bow, Frost, ArmorPiercing), compared
    /// with ActiveTutorialID, or a step number, compared with CurrentStep. Bow and Smith top panel
    /// are both 5 but are never compared with the same field.
    /// </summary>
    public const int Tutorial_Smith_ID = 2;
    public const int Tutorial_Smith_Top_Panel_ID = 5;
    public const int Tutorial_Smith_Bottom_Panel_ID = 6;
    public const int Tutorial_Smith_Produce_ID = 7;
    public const int Tutorial_Smith_SpeedUp_ID = 8;
    public const int Tutorial_Smith_Store_Info_ID = 9;
    public const int Tutorial_Smith_Store_Upgrade_ID = 10;
    public const int Tutorial_Smith_Store_Upgrade_Purchase_ID = 11;
    public const int Tutorial_Smith_Last_Info_ID = 12;
    public const int Tutorial_Bow_ID = 5;
    public const int Tutorial_Bow_Produce_ID = 11;
    public const int Tutorial_Frost_ID = 4;
    public const int Tutorial_Frost_Select_ID = 0;
    public const int Tutorial_ArmorPiercing_ID = 7;
    public const int Tutorial_ArmorPiercing_Select_ID = 0;

    public static bool DisableAutoContinue;

    private static int currentStep;
    private static TutorialElement currentElement;
    /// <summary>
    /// Shared across calls to FindNextItem; reset on success or after giving up.
    /// </summary>
    private static int tryCounter = 0;
    private static List<GameObject> canvases = new List<GameObject>();

    public static bool Tutorial_Smith_First
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID; }
    }

    public static bool Tutorial_Smith_Say_Hi
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == 3; }
    }

    public static bool Tutorial_Smith_LetMeShowYouWhatICanDo
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == 4; }
    }

    public static bool Tutorial_Smith_Top_Panel
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Top_Panel_ID; }
    }

    public static bool Tutorial_Smith_Bottom_Panel
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Bottom_Panel_ID; }
    }

    public static bool Tutorial_Smith_Produce
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Produce_ID; }
    }

    public static bool Tutorial_Smith_SpeedUp
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_SpeedUp_ID; }
    }

    public static bool Tutorial_Smith_Store_Info
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Store_Info_ID; }
    }

    public static bool Tutorial_Smith_Store_Upgrade
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Store_Upgrade_ID; }
    }
    public static bool Tutorial_Smith_Store_Upgrade_Purchase
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Store_Upgrade_Purchase_ID; }
    }
    public static bool Tutorial_Smith_Last_Info
    {
        get { return ActiveTutorialID == Tutorial_Smith_ID && CurrentStep == Tutorial_Smith_Last_Info_ID; }
    }

    public static bool Tutorial_Smith_Second
    {
        get { return ActiveTutorialID == Tutorial_Bow_ID; }
    }

    public static bool Tutorial_Bow_Produce
    {
        get { return ActiveTutorialID == Tutorial_Bow_ID && CurrentStep == Tutorial_Bow_Produce_ID; }
    }

    public static bool Tutorial_Frost_Select
    {
        get { return ActiveTutorialID == Tutorial_Frost_ID && CurrentStep == Tutorial_Frost_Select_ID; }
    }

    public static bool Tutorial_ArmorPiercing_Select
    {
        get { return ActiveTutorialID == Tutorial_ArmorPiercing_ID && CurrentStep == Tutorial_ArmorPiercing_Select_ID; }
    }

    private static int activeTutorialID = -1;

    public static int ActiveTutorialID
    {
        get
        {
            return activeTutorialID;
        }
        set
        {
            activeTutorialID = value;
            // Runs on every assignment, including the same value again, so entering the Bow
            // sequence prepares the smith each time.
            OnActiveTutorialChanged(value);
        }
    }

    private static void OnActiveTutorialChanged(int value)
    {
        if( value == Tutorial_Bow_ID )
        {
            Smith.GetReadyForBowTutorial();
        }
    }

    public static int CurrentStep
    {
        get { return currentStep; }
        set { currentStep = value; }
    }

    static void RefreshGroups(bool enable)
    {
        // Destroyed Unity objects compare equal to null, so one lost canvas makes the whole list
        // be rebuilt.
        if (canvases.Any(p => p == null))
        {
            Debug.LogError("One of the canvases has been destroyed. Requerying!");
            CollectCanvases();
        }

        foreach (var s in canvases)
        {
            if (s.GetComponent<CanvasGroupOverrider>())
            {
                continue;
            }

            var group = s.GetComponent<CanvasGroup>();

            if (!group)
            {
                group = s.gameObject.AddComponent<CanvasGroup>();
            }

            // Ends at full alpha whatever the previous value was.
            group.alpha = 0;
            group.alpha = 1;
            // enable = true locks every collected canvas; the active element stays usable through
            // its own CanvasGroup. A canvas listed twice just gets the same settings again.
            group.interactable = !enable;

            // The purchase canvas stays interactable while PurchaseGUI reports it as always
            // active.
            if (PurchaseGUI.Initialized && group == PurchaseGUI.Instance.CurrentCanvas
                && PurchaseGUI.AlwaysActive)
            {
                group.interactable = true;
            }
        }
    }

	public static  bool SequenceCanShow(int sequenceID)
    {
        if (TinyData.IsTutorialCompleted(sequenceID))
        {
            return false;
			}
		
        switch (sequenceID)
        {
            case 0:                
                // Sequence 0 shows only while the first level has no stars; CompletedLevels must
                // have at least one entry.
                return TinyData.Instance.CompletedLevels[0].StarCount == 0;
        }

        return true;
    }

    public static void CompleteCurrentElement()
    {
        // Needs FindNextItem to have found an element first.
        currentElement.Complete();
    }

    static public void InitializeSequence(int sequenceID)
    {
        ActiveTutorialID = sequenceID;
        CurrentStep = 0;
    }

    public static void StartSequence(int sequenceID, bool force = false)
    {
        // force skips the completed and star checks.
        if (!force && !SequenceCanShow(sequenceID))
        {
            return;
        }

        // A running sequence is not restarted, so several step-0 elements enabling in one scene
        // start it once.
        if (ActiveTutorialID != sequenceID)
        {
            InitializeSequence(sequenceID);
            CollectCanvases();
            FindNextItem();
            RefreshGroups(true);
        }
    }

    static void CollectCanvases()
    {
        canvases = new List<GameObject>();

        var found = GameObject.FindObjectsOfType<Canvas>();

        foreach (var  c in found )
        {
            canvases.Add(c.gameObject);
        }

        canvases.Add(OverlayCanvas.Instance.gameObject);
        canvases.Add(ScreenSpaceCanvas.Instance.gameObject);
        canvases.Add(WorldSpaceCanvasGUI.Instance.gameObject);
        canvases.Add(ScreenSpaceCanvas.Instance.CanvasPrefab.gameObject);
    }

    public static void PauseAdvance()
    {
        DisableAutoContinue = true;
    }

    /// <summary>
    /// Counterpart of PauseAdvance: clears the pause and searches for the current step with freshly
    /// collected canvases.
    /// </summary>
    public static void Continue()
    {
        CollectCanvases();
        DisableAutoContinue = false;
        FindNextItem();
    }

    static void StopCurrent()
    {
        RefreshGroups(false);
    }

    public static void Completed(TutorialElement tutorialSequenceElement)
    {
        // Example: Step 4 with NextStep 0 moves to step 5; NextStep 9 jumps straight to 9.
        if (tutorialSequenceElement.NextStep > 0)
        {
            CurrentStep = tutorialSequenceElement.NextStep;
        }
        else
        {
            CurrentStep = tutorialSequenceElement.Step + 1;
        }

        if (!tutorialSequenceElement.IsFinal)
        {
            if (tutorialSequenceElement.HerpToWait != null)
            {
                // The search waits HerpToWait.Duration seconds of scaled game time, since
                // WaitForSeconds follows Time.timeScale.
                Instance.StartCoroutine(WaitHerp(tutorialSequenceElement.HerpToWait.Duration));
            }
            else if (!DisableAutoContinue)
            {
                FindNextItem();
            }
        }
        else
        {
            // The step advanced above goes unused once ActiveTutorialID is -1; InitializeSequence
            // resets it to 0 for the next sequence.
            RefreshGroups(false);
            MarkTutorialCompleted(ActiveTutorialID);
            ActiveTutorialID = -1;
        }
    }

	static IEnumerator WaitHerp(float duration)
    {
        yield return new WaitForSeconds(duration);
        if (!DisableAutoContinue)
        {
            FindNextItem();
        }
    }

    /// <summary>
    /// Attention! Call this metod instead cmpletion of all tutorail systems
    /// </summary>
    public static void MarkTutorialCompleted(int ActiveTutorialID)
    {

        // Saves right after marking, before the analytics call.
        TinyData.MarkTutorialCompleted ( ActiveTutorialID ) ;
        TinyData.Save();

        TinyAnalytics.TrackTutorialComplete(ActiveTutorialID.ToStringFast());
    }

    public static void FindNextItem()
    {
   

        // Searches active TutorialElements, including ones just added by
        // OnTutorialElementCompleted, matching on the static currentStep.
        currentElement = FindObjectsOfType<TutorialElement>().Find(t => t.SequenceID == ActiveTutorialID && t.Step == currentStep);

        if (currentElement == null)
        {
            if (!DisableAutoContinue)
            {
                // Retries every 0.5 s up to 15 times, about 7.5 s. After that the UI is unlocked
                // and the counter reset, leaving the step without an element.
                if (tryCounter < 15)
                {
                    CoroutineHandler.Invoke(FindNextItem, 0.5f);
                    tryCounter++;
                }
                else
                {
                    StopCurrent();
                    tryCounter = 0;
                }
            }
        }
        else
        {
            // OnChange runs before the lock, so the element's own CanvasGroup is in place when the
            // other canvases are made non-interactable.
            currentElement.OnChange();

            RefreshGroups(true);

            tryCounter = 0;
        }
    }

}
