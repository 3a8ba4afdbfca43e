/*
 * Grows a UI button and pulses it while it is selected, shrinks it back when it is deselected or
 * its canvas group stops allowing interaction, and plays a click on press. Transitions are
 * coroutines that drive m_Scale, where 0 is the original size and 1 is SCALE_FACTOR times larger.
 * SetScale applies that value to the main transform and every extra transform. Only one transition
 * runs at a time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using static AudioManagerGenerated;
using RalroRo.Extensions;
using UnityEngine.UI;
using RalroRo;
using System.Collections.Generic;

public class TinyButtonAnimator : UIBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    private const float SCALE_FACTOR = 1.05f;

    private AudioSourceComp m_currentAudion;
    private IEnumerator selectedTransition;

    private Vector3 originalScale;
    private Vector3 targetSize;

    private Vector3 currentScale;
    private float m_Scale = 0f;

    private Transform cachedTransform;

    public Transform ReferenceTransform;

    bool isButtonCached;

    /// <summary>
    /// Looks the Button up once. isButtonCached stays true even when none is found, so a missing
    /// Button is not searched for again.
    /// </summary>
    Button cachedButton
    {
        get
        {
            if (!isButtonCached)
            {
                isButtonCached = true;
                m_cachedButton = GetComponent<Button>();
            }

            return m_cachedButton;
        }
    }

    Button m_cachedButton;

    bool m_GroupsAllowInteraction = true;

    public bool ScaleOff;

    public Transform[] AdditionalTranforms;

    private List<Entry> Entries;

    protected override void OnCanvasGroupChanged()
    {
        var groupAllowInteraction = transform.IsCanvasGroupInteractable();

        // Reacts only to changes; losing interaction shrinks the button back to its original
        // scale.
        if (groupAllowInteraction != m_GroupsAllowInteraction)
        {
            m_GroupsAllowInteraction = groupAllowInteraction;

            if (!m_GroupsAllowInteraction)
            {
                DoStateTransition(normalState());
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();

        if (ReferenceTransform != null)
        {
            cachedTransform = ReferenceTransform;
        }
        else
        {
            cachedTransform = transform;
        }
        // Base and enlarged scales are captured once here, so any scale change made elsewhere is
        // overwritten by the next transition.
        originalScale = cachedTransform.localScale;
        targetSize = cachedTransform.localScale * SCALE_FACTOR;

        if (AdditionalTranforms != null)
        {
            Entries = new List<Entry>();

            for (int i = 0; i < AdditionalTranforms.Length; i++)
            {
                Entries.Add(new Entry
                {
                    Transform = AdditionalTranforms[i],
                    OriginalScale = AdditionalTranforms[i].localScale,
                    TargetScale = AdditionalTranforms[i].localScale * SCALE_FACTOR
                });
            }
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // && binds tighter than ||: this returns early when the group blocks interaction or when a
        // Button exists and is not interactable. With no Button, only the group matters.
        if (!m_GroupsAllowInteraction || cachedButton && !cachedButton.interactable)
        {
            return;
        }

        if (eventData.eligibleForClick)
        {
            PlayClick();
        }
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (!m_GroupsAllowInteraction || cachedButton && !cachedButton.interactable)
        {
            return;
        }

        // If this button is selected, clearing the selection sends it a deselect, which runs
        // OnDeselect and the shrink transition.
        EventSystem.current.SetSelectedGameObject(null);
        ButtonGroup.SetActiveLast();
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (!m_GroupsAllowInteraction || cachedButton && !cachedButton.interactable)
        {
            return;
        }

        DoStateTransition(popState());

        if (GetComponentInParent<ButtonGroup>())
        {
            GetComponentInParent<ButtonGroup>().Select(gameObject);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        // Unlike the other handlers this ignores Button.interactable, so a disabled button still
        // shrinks back.
        if (!m_GroupsAllowInteraction)
        {
            return;
        }

        DoStateTransition(normalState());
    }

    private void PlayClick()
    {
        // A new click starts only when none has played yet or the last one has finished, so rapid
        // presses do not stack sounds.
        if (!m_currentAudion || !m_currentAudion.isPlaying)
        {
            m_currentAudion = Assets_Resources_BundleResources_Internal_Audio_button_button_click_wav.Play();
        }
    }

    protected void DoStateTransition(IEnumerator enumeratorState)
    {
        if (ScaleOff)
        {
            return;
        }

        // Coroutines cannot start on an inactive object, so transitions are skipped then; OnEnable
        // picks the right state again.
        if (gameObject.activeInHierarchy)
        {
            if (selectedTransition != null)
            {
                StopCoroutine(selectedTransition);
            }

            selectedTransition = enumeratorState;

            StartCoroutine(selectedTransition);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Re-setting the current selection makes the EventSystem send select events again, and the
        // pop transition makes an already selected button look selected after re-enabling.
        if (EventSystem.current && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(gameObject);

            DoStateTransition(popState());
        }
        else
        {
            DoStateTransition(normalState());
        }
    }

    private IEnumerator normalState()
    {
        while (m_Scale > 0f)
        {
            // The step per frame is capped at 0.2, so a full shrink from 1 takes at least five
            // frames. Unscaled time keeps it running when Time.timeScale is 0.
            m_Scale -= Mathf.Min(0.2f, Time.unscaledDeltaTime * 10);
            SetScale(m_Scale);

            yield return null;
        }

        m_Scale = 0f;
        currentScale = originalScale;
        SetScale(m_Scale);
    }

    void SetScale(float time)
    {
        currentScale = Vector3Extension.Lerp(originalScale, targetSize, m_Scale);

        if (cachedTransform != null)
        {
            cachedTransform.localScale = currentScale;
        }

        if (Entries != null)
        {
            for (int i = 0; i < Entries.Count; i++)
            {
                currentScale = Vector3Extension.Lerp(Entries[i].OriginalScale, Entries[i].TargetScale, m_Scale);

                Entries[i].Transform.localScale = currentScale;
            }
        }
    }

    private IEnumerator popState()
    {
        while (m_Scale < 1f)
        {
            m_Scale += Mathf.Min(0.2f, Time.unscaledDeltaTime * 10);
            SetScale(m_Scale);

            yield return null;
        }

        m_Scale = 1f;
        SetScale(m_Scale);

        var startTime = Time.realtimeSinceStartup;

        while (true)
        {
            // After reaching full size, the scale swings as 1 + 0.2·sin(10t), between 0.8 and 1.2,
            // until DoStateTransition stops this endless coroutine.
            m_Scale = 1f + Mathf.Sin((Time.realtimeSinceStartup - startTime) * 10) * 0.2f;
            SetScale(m_Scale);

            yield return null;
        }
    }

    /// <summary>
    /// Base and enlarged scale of one extra transform that grows along with the button.
    /// </summary>
    public class Entry
    {
        public Transform Transform;
        public Vector3 OriginalScale;
        public Vector3 TargetScale;
    }
}
