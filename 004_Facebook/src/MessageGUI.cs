/*
 * Drives a modal message panel: a run of Message entries is shown one at a time over a darkening
 * overlay, optionally freezing game time while it fades in and restoring it while it fades out.
 * Show stores the messages and starts FadeUp, the input button routes to Hide, and Hide either
 * runs FadeDown or, in TutorialMode, only removes input and raises OnMessageChanged. Static events
 * mark the fades so other code can react.
 */
using System;
using System.Collections;
using RalroRo.Attributes;
using RalroRo.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/MessageGUI")]
public class MessageGUI : FadeableGUI<MessageGUI>
{
    /// <summary>
    /// Initialised to empty delegates so they can be raised without a null check.
    /// </summary>
    public static event Action OnFadeDownStart = () => { };
    public static event Action OnFadeDownEnd = () => { };
    public static event Action OnFadeUpEnd = () => { };
    public static event Action OnMessageChanged = () => { };
    
    protected override int Layer {
        get {
            return 400;
        }
    }
    
    public Image ManImage;
    public Image EnemyImage;
    public HerpElement EnemyHerp;
    public HerpElement MessageHerp;
    
    public Text Description;
    
    public RectTransform AdditionalImageFrameTransform;
    public GameObject AdditionalImageFrame;
    public HerpElement AdditionalImageHerp;
    public Image AdditionalImage;
    
    public float DarknessDuration;

    public float ImageScaleDuration;
    public float DescriptionScaleDuration;
    public float HideDuration;
    
    private Message[] currentMessages;
    private int currentMessageIndex = 0;
    private Message currentMessage {
        get { return currentMessages[currentMessageIndex]; }
    }
    
    /// <summary>
    /// AdvanceMessage is valid only while this holds; past the last message currentMessage would
    /// index beyond the array.
    /// </summary>
    private bool HasNextMessage {
        get {
            return currentMessageIndex < currentMessages.Length - 1;
        }
    }
    
    public bool TutorialMode;
    public GameObject InputPanel;
    public Button InputButton;
    
    public RectTransform MessageRect;
    
    public GameObject CloseButton;
    internal bool AllowSetTime;

    public override void RalroRoAwake() {
        base.RalroRoAwake();
        OnFadeDownStart = () => { };
        OnFadeDownEnd = () => { };
        OnFadeUpEnd = () => { };
    }

    public void Show(Message message, bool needInput = true) {
        Show(new Message[] { message }, needInput);
    }

    /// <summary>
    /// Restarts from the first message; listeners are replaced, not added, so a click calls Hide
    /// once.
    /// </summary>
    public void Show(Message[] messages, bool needInput = true) {
        currentMessages = messages;
        currentMessageIndex = 0;
        
        show(null);
        InputButton.onClick.RemoveAllListeners();
        InputButton.onClick.AddListener(Hide);
        StartCoroutine(FadeUp(currentMessage, needInput));
    }
    
    public void ForceHide () {
        StartCoroutine(FadeDown());
    }

    /// <summary>
    /// With a finger the close button and input panel are hidden; otherwise the close button shows
    /// and clicking input completes the tutorial element.
    /// </summary>
    internal void Show(TutorialElement tutorialElement, Vector3 position) {
        Show(Tutorials.GetCachedInfo(tutorialElement.MessageID).Messages[tutorialElement.MessageIndex], needInput: !tutorialElement.HasFinger);
        if (tutorialElement.HasFinger) {
            HasCloseButton = false;
            InputPanel.SetActive(false);
        }
        else {
            HasCloseButton = true;
            InputButton.onClick.RemoveAllListeners();
            InputButton.onClick.AddListener(() => {
                tutorialElement.Complete();
            });
            // A CanvasGroup ignoring parent groups keeps the button clickable inside a
            // non-interactable parent; it is added only once.
            if (!InputButton.GetComponent<CanvasGroup>()) {
                var group = InputButton.gameObject.AddComponent<CanvasGroup>();
                group.interactable = true;
                group.ignoreParentGroups = true;
            }
        }
        
        // position becomes both anchors, so it is a normalised point in the parent rect, 0..1 per
        // axis, with a zero offset from it.
        if (!tutorialElement.DontMovePanel) {
            MessageRect.anchoredPosition = Vector3.zero;
            MessageRect.anchorMax = position;
            MessageRect.anchorMin = position;
        }
    }

    public bool HasCloseButton {
        set { CloseButton.SetActive(value); }
    }

    /// <summary>
    /// In TutorialMode the panel stays up; only input and the close button go away.
    /// </summary>
    public void Hide() {
        if (!TutorialMode) {
            StartCoroutine(FadeDown());
        }
        else {
            InputPanel.SetActive(false);
            HasCloseButton = false;
            if (OnMessageChanged != null) {
                OnMessageChanged();
            }
        }
    }
    
    /// <summary>
    /// Swaps only the text; images stay as FadeUp set them.
    /// </summary>
    public void AdvanceMessage() {
        ++currentMessageIndex;
        Description.text = currentMessage.Text.Value;
        if (OnMessageChanged != null) {
            OnMessageChanged();
        }
    }
    
    /// <summary>
    /// Runs on unscaled time because time scale may be near zero. Over HideDuration time scale
    /// rises from 0 to 1 when AllowSetTime is set and group alpha falls to 0; alpha is then reset
    /// to 1 so the next show starts visible.
    /// </summary>
    public IEnumerator FadeDown() {
        OnFadeDownStart();
        var t = 0f;

        MessageHerp.hide();
        if (!currentMessage.EnemyImage.IsEmpty) {                
            EnemyHerp.hide();
        }
        
        while (t < HideDuration) {
            t += Time.unscaledDeltaTime;
            var value = t / HideDuration;
            if (AllowSetTime) {
                GameControl.SetTimeScale(Mathf.Lerp(0f, 1f, value));
            }
            if (Group) {
                Group.alpha = Mathf.Lerp(1f, 0f, value);
            }
            yield return null;
        }

        if (Darkness != null) {
            Darkness.gameObject.SetActive(false);
        }
        
        InputPanel.SetActive(false);
        if (Group) {
            Group.alpha = 1f;
        }                  
        yield return null;
        OnFadeDownEnd();
    }
    
    /// <summary>
    /// Darkness alpha goes 0 to 0.35 while time scale falls 1 to 0; halfway through
    /// DarknessDuration alpha is 0.175 and time scale 0.5. Then content is filled and animated;
    /// input opens only when needInput is set.
    /// </summary>
    public IEnumerator FadeUp(Message message, bool needInput) {
        float t = 0f;
        
        if (Darkness != null) {
            Darkness.gameObject.SetActive(true);
            
            Darkness.color = Darkness.color.SetAlpha(0f);
        
            var denominator = t / DarknessDuration;

        
            while (t < DarknessDuration) {
                t += Time.unscaledDeltaTime;
                denominator = t / DarknessDuration;
                if (AllowSetTime) {
                    GameControl.SetTimeScale(Mathf.Lerp(1f, 0f, denominator));
                }
                Darkness.color = Darkness.color.SetAlpha(Mathf.Lerp(0f, 0.35f, denominator));
                yield return null;
            }
        
            Darkness.color = Darkness.color.SetAlpha(0.35f);
        }
        
        if (message != null) {

            t = 0f;
            if (message.LevelDependent) {
                ManImage.sprite = ScriptableObjectBase<Images>.Instance.SelectedSettingDependentSprite;
            }
            else {
                ManImage.sprite = message.ManImage.Sprite;
            }
            // During the smith or bow production tutorial the text is a format string whose
            // placeholder gets 10 for smith, else 5.
            if ((TutorialManager.Tutorial_Smith_Produce || TutorialManager.Tutorial_Bow_Produce)) {
                Description.text = string.Format(message.Text.Value, TutorialManager.Tutorial_Smith_Produce ? 10 : 5);
            }
            else {
                Description.text = message.Text.Value;
            }
            EnemyImage.sprite = message.EnemyImage.Sprite;

            if (!message.AdditionalImage.IsEmpty) {
                AdditionalImage.sprite = message.AdditionalImage.Sprite;
                // Usable tutorials show the extra image at 0.9 scale; others hide the frame by
                // zeroing its alpha and use full scale.
                if (RalroRoSingleton<TutorialControl>.Instance.currentTutorial.Type == TutorialTypeEnum.Usable) {
                    AdditionalImage.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                else {
                    var frame = AdditionalImageFrame.GetComponent<Image>();
                    frame.color = frame.color.SetAlpha(0f);
                    AdditionalImage.transform.localScale = Vector3.one;
                }
            }
            
            if (!message.EnemyImage.IsEmpty) {
                MessageHerp.show(() => {
                    EnemyHerp.show();
                });
            }
            else {
                MessageHerp.show();
            }

            // Forces GameGUI visible and moves the image frame under it in the callback passed to
            // show.
            if (!currentMessage.AdditionalImage.IsEmpty) {
                RalroRoSingleton<GameGUI>.Instance.ForceShow();
                AdditionalImageHerp.show(() => {
                    AdditionalImageFrameTransform.SetParent(RalroRoSingleton<GameGUI>.Instance.cachedTransform);
                });
            }
            yield return null;
        }
        if (needInput) {
            InputPanel.SetActive(true);
        }
        OnFadeUpEnd();
    }
}
