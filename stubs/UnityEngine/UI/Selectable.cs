// Stand-in for Unity's Selectable: interactable state, pointer and selection state, and the state transitions its subclasses override (no visual transition is drawn).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
    {
        /// <summary>
        /// Unity's Transition also has SpriteSwap and Animation; this stub has only these two.
        /// </summary>
        public enum Transition
        {
            None,
            ColorTint
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        [SerializeField]
        private Transition m_Transition = Transition.ColorTint;
        [SerializeField]
        private bool m_Interactable = true;

        private bool m_GroupsAllowInteraction = true;
        private readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();

        protected Selectable()
        {
        }

        private bool isPointerDown { get; set; }

        private bool hasSelection { get; set; }

        /// <summary>
        /// Unity also lets transition be read; here it can only be set.
        /// </summary>
        public Transition transition
        {
            set
            {
                if (m_Transition != value)
                {
                    m_Transition = value;
                    OnSetProperty();
                }
            }
        }

        public bool interactable
        {
            get
            {
                return m_Interactable;
            }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }

                m_Interactable = value;
                if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                }

                OnSetProperty();
            }
        }

        /// <summary>
        /// Unity returns Highlighted while the pointer is inside; this stub tracks no pointer enter
        /// or exit, so Highlighted is never returned.
        /// </summary>
        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable())
                {
                    return SelectionState.Disabled;
                }

                if (isPointerDown)
                {
                    return SelectionState.Pressed;
                }

                if (hasSelection)
                {
                    return SelectionState.Selected;
                }

                return SelectionState.Normal;
            }
        }

        public virtual bool IsInteractable()
        {
            return m_GroupsAllowInteraction && m_Interactable;
        }

        protected override void OnCanvasGroupChanged()
        {
            // Interaction is allowed unless a CanvasGroup up to the first one that ignores its
            // parents blocks it.
            bool groupAllowInteraction = true;
            Transform t = transform;
            while (t != null)
            {
                t.GetComponents(m_CanvasGroupCache);
                bool shouldBreak = false;
                for (int i = 0; i < m_CanvasGroupCache.Count; i++)
                {
                    if (!m_CanvasGroupCache[i].interactable)
                    {
                        groupAllowInteraction = false;
                        shouldBreak = true;
                    }

                    if (m_CanvasGroupCache[i].ignoreParentGroups)
                    {
                        shouldBreak = true;
                    }
                }

                if (shouldBreak)
                {
                    break;
                }

                t = t.parent;
            }

            if (groupAllowInteraction != m_GroupsAllowInteraction)
            {
                m_GroupsAllowInteraction = groupAllowInteraction;
                OnSetProperty();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
            {
                hasSelection = true;
            }

            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            InstantClearState();
            base.OnDisable();
        }

        private void OnSetProperty()
        {
            DoStateTransition(currentSelectionState, false);
        }

        protected virtual void InstantClearState()
        {
            isPointerDown = false;
            hasSelection = false;
        }

        // Unity tints, swaps sprites or animates here; nothing is drawn on the stand-in.
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        private void EvaluateAndTransitionToSelectionState()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }

            DoStateTransition(currentSelectionState, false);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            // Unity also skips selecting when the navigation mode is None; this stub has no
            // navigation and checks only interactability.
            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }

            isPointerDown = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            isPointerDown = false;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            EvaluateAndTransitionToSelectionState();
        }
    }
}
