/*
 * A button for one special arrow on the smith screen that queues production on press and keeps
 * queuing while held. Setup reads the arrow's cached settings. It shows either the price and
 * remaining quantity, with a callback that adds the arrow to SmithGUI's queue, or a grayed lock
 * panel with the level requirement and no callback. A press calls Click once, then starts an
 * accelerating repeat coroutine. Pointer-up, a canvas group change or a tutorial limit stops the
 * repeat. Click also marks an enabled arrow as seen, refreshing the green icon and saving.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SmithArrowItemGUI : Button, IPointerUpHandler, IEditorSetup
{

    public UIGrayscaleImage ItemImage;
    public Text QuantityText;
    public Text PriceText;

    public int InternalType;
    public Action OnClickCallback;

    public Image QuantityBackground;

    public GameObject QuantityPanel;
    public GameObject PricePanel;
    public GameObject InfoPanel;
    public GameObject LockPanel;
    public Text LockText;
    public GameObject GreenIcon;

    /// <summary>
    /// Handle of the running repeat coroutine, or null; SafeStopCoroutine stops and clears it.
    /// </summary>
    Coroutine ReclickCoroutineCache;

    SpecialArrow currentArrow;
    /// <summary>
    /// Set when a tutorial job limit is reached so that later presses start no repeat; Setup clears
    /// it.
    /// </summary>
    bool ForceDisableEnumerator;

    /// <summary>
    /// Frame of the latest press on any arrow button, shared by all instances.
    /// </summary>
    public static int ReferenceFrameCount;

    protected override void OnCanvasGroupChanged()
    {
        // The button enables itself only when its canvas group allows interaction, and any repeat
        // in progress stops, so a disabled button stops queuing.
        base.enabled = this.transform.IsCanvasGroupInteractable();
        SafeStopCoroutine();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OnCanvasGroupChanged();
    }

    void SafeStopCoroutine()
    {
        if (ReclickCoroutineCache != null)
            StopCoroutine(ReclickCoroutineCache);
        ReclickCoroutineCache = null;
    }

    public void Setup(SpecialArrow arrow)
    {
        ForceDisableEnumerator = false;
        currentArrow = arrow;
        var arrowSetting = Arrows.GetCachedInfo(arrow.InternalType);
        ItemImage.sprite = arrowSetting.SpriteRef.Sprite;

        if (arrow.IsEnabled)
        {
            InternalType = arrow.InternalType;
            SetActiveChildren(true);

            PriceText.text = arrowSetting.PriceInt.ToStringFast();
            ItemImage.IsGray = false;
            OnClickCallback = () =>
            {
                RalroRoSingleton<SmithGUI>.Instance.TryAddToQueue(arrow.InternalType);
            };

            //HACK magic numbers
            QuantityBackground.color = ScriptableObjectBase<Images>.Instance.ShieldColor[arrow.RemainingQuantityAfterEquip > 0 ? 1 : 0];
            // The background above uses ShieldColor[1] when RemainingQuantityAfterEquip is
            // positive and ShieldColor[0] when it is zero or less.
            QuantityText.text = arrow.RemainingQuantityAfterEquip.ToStringFast();
        }
        else
        {
            ItemImage.IsGray = true;
            SetActiveChildren(false);

            OnClickCallback = null;
            LockText.text = arrowSetting.LevelRequirementString;
        }
        Refresh();
    }


    public void Refresh()
    {
        GreenIcon.SetActive(currentArrow.IsEnabled && !currentArrow.Seen);
    }


    public void SetActiveChildren(bool active)
    {
        QuantityPanel.SetActive(active);
        PricePanel.SetActive(active);
        LockPanel.SetActive(!active);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        ReferenceFrameCount = Time.frameCount;
        Click();
        SafeStopCoroutine();
        if (!ForceDisableEnumerator)
            ReclickCoroutineCache = StartCoroutine(EnumeratorExtension.PeriodicAcceleratingEnumerator(0.2f, 0.01f, 0.01f, Click));
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        SafeStopCoroutine();
        ReclickCoroutineCache = null;
    }

    void Click()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback();
        }

        // The checks run after the callback has queued. A job count of exactly 5 completes the
        // tutorial step and sends a synthetic pointer-up to end the hold. Any count of 5 or more
        // also stops the repeat and blocks new repeats until the next Setup.
        if (TutorialManager.Tutorial_Bow_Produce)
        {
            if (TinyData.Instance.SmithJobs.Count == 5)
            {
                SafeStopCoroutine();
                ForceDisableEnumerator = true;

                TutorialManager.CompleteCurrentElement();
                var eventData = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute<IPointerUpHandler>(gameObject, eventData,
                    ExecuteEvents.pointerUpHandler);
            }

            if (TinyData.Instance.SmithJobs.Count >= 5)
            {
                SafeStopCoroutine();
                ForceDisableEnumerator = true;
            }
        }

        // Same rule for the smith tutorial, with a count of 10.
        if (TutorialManager.Tutorial_Smith_Produce)
        {
            if (TinyData.Instance.SmithJobs.Count == 10)
            {
                SafeStopCoroutine();
                ForceDisableEnumerator = true;

                TutorialManager.CompleteCurrentElement();
                var eventData = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute<IPointerUpHandler>(gameObject, eventData,
                    ExecuteEvents.pointerUpHandler);
            }

            if (TinyData.Instance.SmithJobs.Count >= 10)
            {
                SafeStopCoroutine();
                ForceDisableEnumerator = true;
            }
        }


        // The first click on an enabled, unseen arrow marks it seen, hides the green icon through
        // Refresh and saves.
        if (currentArrow.IsEnabled && !currentArrow.Seen)
        {
            currentArrow.Seen = true;
            Refresh();
            TinyData.Save(false);
        }
    }

    public void EditorSetup()
    {
        // Looks up children by name, including inactive ones, so these fields can be assigned in
        // the editor.
        LockText = (gameObject.GetComponentsInChildren<Transform>(true).Find(p => p.name == "LockText")).GetComponent<Text>();
        QuantityBackground = (gameObject.GetComponentsInChildren<Transform>(true).Find(p => p.name == "QuantityBackground")).GetComponent<Image>();
        GreenIcon = gameObject.GetComponentsInChildren<Transform>(true).Find(p => p.name.Contains("BottomGreen")).gameObject;
    }
}
