/*
 * Day-selection page. show resets the scroll, stretches layout elements to the canvas width, sets
 * up the fragments for the selected setting, and animates the first twelve day fragments out from
 * fragment 10's position with growing delays while the group alpha fades up. When Faded reaches
 * twelve, tutorial elements are attached and scrolling is enabled unless a tutorial is active.
 * Hide cancels the fade and the lerps, and OnDisable runs the stored after-hide callback once and
 * resets alpha and scrolling.
 */
using System;
using UnityEngine;
using ActionManagment;
using UnityEngine.UI;
using RalroRo.Attributes;
using System.Collections.Generic;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/StoryGUI")]
public class StoryGUI : FadeableGUI<StoryGUI>
{
    /// <summary>
    /// Twelve fragments animate on each show, and Faded reaching this count marks the intro as
    /// done.
    /// </summary>
    private const int DayPerPage = 12;

    private const float LowThreshold = 0.07f;
    private const float UpThreshold = 0.93f;
    public HorizontalLayoutGroup[] Groups;
    public ClippingScrollRect ScrollRect;
    public Sprite OnSprite;
    public Sprite OffSprite;
    public Sprite LockSprite;

    JobCancellationToken FadeUpToken;

    protected override int Layer
    {
        get
        {
            return 9;
        }
    }

    protected override bool HeightMatch
    {
        get
        {
            return false;
        }
    }

    Action onAfterHide;

    int faded;
    public int Faded
    {
        get
        {
            return faded;
        }
        set
        {
            faded = value;
            // Only the exact value DayPerPage triggers this, and BackAllowed uses the same test.
            // Scrolling stays off while ActiveTutorialID is anything other than -1.
            if (faded == DayPerPage)
            {
                OnFadeFinished();
                if (TutorialManager.ActiveTutorialID == -1)
                {
                    ScrollRect.enabled = true;
                }
            }
        }
    }

    void OnFadeFinished()
    {
        // If tutorial 0 or tutorial 1 is incomplete, the first day's button gets a final step-1
        // element of sequence 0 and that sequence starts. DisableStart is raised only while the
        // element is added and configured.
        if (!TinyData.IsTutorialCompleted(0) || !TinyData.IsTutorialCompleted(1))
        {
            TutorialElement.DisableStart = true;
            TutorialElement element = DayFragments[0].ButtonObject.AddComponent<TutorialElement>();
            element.Step = 1;
            element.FingerTransform = DayFragments[0].LevelImage.transform;
            element.SequenceID = 0;
            element.IsFinal = true;
            TutorialManager.StartSequence(element.SequenceID, false);
            TutorialElement.DisableStart = false;
        }

        // During tutorial 2 at step 2, the second day's button gets the step-2 element; no
        // sequence is started here.
        if (TutorialManager.ActiveTutorialID == 2 && TutorialManager.CurrentStep == 2)
        {
            TutorialElement element = DayFragments[1].ButtonObject.AddComponent<TutorialElement>();
            element.Step = 2;
            element.FingerTransform = DayFragments[1].LevelImage.transform;
            element.SequenceID = 2;
        }
    }

    public override void OnDisable()
    {
        FadeUpToken.Cancel();
        // The callback is cleared after it runs, so it fires once per Hide.
        if (onAfterHide != null)
        {
            onAfterHide();
            onAfterHide = null;
        }
        Group.alpha = 0;
        ScrollRect.enabled = false;
    }

    internal void ForceHide()
    {
        forcehide();
    }

    static Action<object, float> FadeUpAction = (o, f) =>
    {
        var sg = (StoryGUI)o;

        // Static and shared by all instances; the page is passed as the state object, and a
        // missing Group is skipped.
        if (sg.Group != null)
        {
            sg.Group.alpha = f;
        }
    };

    public bool BackAllowed
    {
        get
        {
            return Faded == DayPerPage;
        }
    }

    public List<DayFragmentGUI> DayFragments;
    public LayoutElement[] LayoutElements;
    public GameObject[] First;
    public GameObject[] Second;
    public RectTransform Container;

    public void OptimizeArea(Vector2 v)
    {

    }

    protected override bool show(Action onHide = null)
    {
        bool r = base.show(onHide);

        if (r)
        {
            if (!cachedGameObject.activeInHierarchy)
            {
                cachedGameObject.SetActive(true);
            }

            // The scroll rect is enabled briefly while Container returns to zero, then stays off
            // until the intro finishes.
            ScrollRect.enabled = true;
            Container.anchoredPosition = Vector3.zero;
            ScrollRect.enabled = false;

            if (Group != null)
            {
                Group.alpha = 0f;
            }

            float width = GUICanvas.GetComponent<RectTransform>().rect.width;
            for (int i = 0, cnt = LayoutElements.Length; i < cnt; i++)
            {
                LayoutElements[i].preferredWidth = width;
            }

            for (int i = 0, cnt = Groups.Length; i < cnt; i++)
            {
                Groups[i].enabled = false;
            }

            Faded = 0;
            UpdateDays();

            // Fragment 10 is the common start point, and the loop below reads fragments 0 to 11.
            var startpos = DayFragments[10].cachedRectTransform.position;

            // pd is a third of DayDelay divided over twelve. delay shrinks by pd each step before
            // it is multiplied by i. For example, with a DayDelay of 1.2, fragment 0 waits 0,
            // fragment 1 waits about 1.133 and fragment 2 waits 2.2.
            float pd = RalroRoSingleton<MenuCamera>.Instance.DayDelay / 3 / DayPerPage;
            float delay = RalroRoSingleton<MenuCamera>.Instance.DayDelay;

            for (int i = 0; i < DayPerPage; i++)
            {
                // EndPosition is recorded only on the first show. Later shows therefore reuse the
                // original layout spot rather than the start position set on the next line.
                DayFragments[i].EndPosition = DayFragments[i].EndPosition ?? DayFragments[i].cachedRectTransform.position;
                DayFragments[i].cachedRectTransform.position = startpos;
                DayFragments[i].cachedRectTransform.localScale = Vector3.zero;

                delay -= pd;
                DayFragments[i].Lerp(startpos,
                                     RalroRoSingleton<MenuCamera>.Instance.BlurFadeDuration,
                                     delay * i);
            }
            FadeUpToken = ActionManager.CancelableAction(FadeUpAction, this, RalroRoSingleton<MenuCamera>.Instance.BlurFadeDuration, false);
        }

        return r;
    }

    public void Hide(Action onAfterHide = null)
    {
        this.onAfterHide = onAfterHide;
        FadeUpToken.Cancel();

        for (int i = 0; i < DayPerPage; i++)
        {
            DayFragments[i].CancelLerp();
        }

        // OnDisable runs on both branches, so the after-hide callback fires even when hide()
        // reports false.
        if (hide())
        {
            ScrollRect.enabled = false;

            if (Group != null)
            {
                ActionTween.Start(p =>
                                  {
                    Group.alpha = p;
                }, -RalroRoSingleton<MenuCamera>.Instance.BlurFadeDownDuration, null, true);
            }
            OnDisable();
        }
        else
        {
            OnDisable();
        }
    }

    public void OnClose()
    {
        RalroRoSingleton<MainMenuControl>.Instance.CloseStory();
    }

    public void UpdateDays()
    {
        for (int i = 0, cnt = DayFragments.Count; i < cnt; i++)
        {
            // Each setting spans 24 days. Fragment i shows day i + setting*24; for example,
            // setting 2 and fragment 3 give day 51.
            DayFragments[i].Setup(i + TinyData.Instance.SelectedSetting * 24);
        }
    }
}
