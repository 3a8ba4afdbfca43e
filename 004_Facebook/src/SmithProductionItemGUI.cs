/*
 * Button that shows one run of queued smith jobs with an image, quantity text and a progress bar.
 * SmithGUI fills it, sets OnClickCallback and, on the first item, starts a countdown coroutine
 * that reports progress every frame and calls the finish callback once the job's EndTick passes. A
 * press gives one click plus an accelerating repeat that keeps clicking until release.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SmithProductionItemGUI : Button, IPointerDownHandler, IPointerUpHandler
{
    public Image ItemImage;
    public Image ProgressBarImage;
    public Text QuantityText;

    public GameObject[] Children;

    public int ArrowType;

    public System.Action OnClickCallback;

    IEnumerator CountDownEnumerator;
    SpecialArrow currentJob;
    System.Action onProgress, onFinish;

    /// <summary>
    /// The button is enabled only while its canvas group is interactable; OnEnable repeats the
    /// check.
    /// </summary>
    protected override void OnCanvasGroupChanged()
    {
        base.enabled = transform.IsCanvasGroupInteractable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OnCanvasGroupChanged();
    }

    /// <summary>
    /// Any running countdown is stopped before the new job is taken. During the produce tutorials
    /// no coroutine starts, so neither callback is called from here.
    /// </summary>
    public void StartCountDown(SpecialArrow job, System.Action progress, System.Action finish)
    {
        if(CountDownEnumerator != null)
        {
            StopCoroutine(CountDownEnumerator);
        }
        currentJob = job;
        onFinish = finish;
        onProgress = progress;
        if (TutorialManager.Tutorial_Smith_Produce || TutorialManager.Tutorial_Bow_Produce)
        {
            return;
        }
        else
        {
            StartCoroutine(CountDownEnumerator = CountDown());
        }
    }

    IEnumerator CountDown()
    {
        // EndTick is re-read each frame so a changed end time is followed. The fill is the elapsed
        // share: start 0, end 100 and now 25 give 1 - 75/100 = 0.75.
        long startTick = currentJob.StartTick;
        long endTick = currentJob.EndTick;
        long currentTick =  System.DateTime.UtcNow.Ticks;


        while (currentTick < endTick)
        {
            ProgressBarImage.fillAmount = 1.0f - (float)(endTick - currentTick) / (float)(endTick - startTick);
            onProgress();

            currentTick =  System.DateTime.UtcNow.Ticks;
            endTick = currentJob.EndTick;
            yield return null;
        }

        // In the produce tutorials the finish callback waits while the queue holds a single job.
        while(TinyData.Instance.SmithJobs.Count == 1 && (TutorialManager.Tutorial_Smith_Produce || TutorialManager.Tutorial_Bow_Produce))
        {
            yield return null;
        }


        onFinish();
    }

    public void SetActiveChildren(bool active)
    {
        for (int i = 0, maxi = Children.Length; i < maxi; i++)
        {
            Children[i].SetActive(active);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // The repeat starts only while the object is active in the hierarchy, since Unity cannot
        // start coroutines on an inactive object.
        Click();

        if(gameObject.activeInHierarchy)
        {
            if(ReclickEnumeratorCache != null)
            {
                StopCoroutine(ReclickEnumeratorCache);
            }

            StartCoroutine(ReclickEnumeratorCache = EnumeratorExtension.PeriodicAcceleratingEnumerator(SmithGUI.PeriodicStartDelay, SmithGUI.PeriodicEndDelay, SmithGUI.PeriodicDecrease, Click));
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        StopCoroutine(ReclickEnumeratorCache);
        ReclickEnumeratorCache = null;
    }

    public void Click()
    {
        // Clicking stops the countdown because the callback may change the queue; Recalculate
        // restarts the countdown on the first item.
        if (CountDownEnumerator != null)
        {
            StopCoroutine(CountDownEnumerator);
        }

        if (OnClickCallback != null)
        {
            OnClickCallback();
        }
    }

    IEnumerator ReclickEnumeratorCache;
}
