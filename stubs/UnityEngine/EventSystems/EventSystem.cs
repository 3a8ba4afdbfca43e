// Stand-in for Unity's EventSystem: the current event system, its input module and the selected object (no raycasts: no pointer is ever over the UI).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        private readonly List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
        private BaseInputModule m_CurrentInputModule;
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        protected EventSystem()
        {
        }

        /// <summary>
        /// Read-only here, whereas Unity's setter moves the given system to the front of the list.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                return (m_EventSystems.Count > 0) ? m_EventSystems[0] : null;
            }
        }

        public BaseInputModule currentInputModule
        {
            get
            {
                return m_CurrentInputModule;
            }
        }

        public GameObject currentSelectedGameObject
        {
            get
            {
                return m_CurrentSelected;
            }
        }

        /// <summary>
        /// Sends OnDeselect to the old selection and OnSelect to the new one, as Unity does.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }

            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            // No raycasts run here, so no pointer is over a UI object.
            return false;
        }

        public void UpdateModules()
        {
            GetComponents(m_SystemInputModules);
            m_SystemInputModules.RemoveAll(module => module == null || !module.IsActive());
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.DeactivateModule();
                m_CurrentInputModule = null;
            }

            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        /// <summary>
        /// Makes the first active input module on this object the current one.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }

            // Unity ticks every module, switches only to a supported module whose
            // ShouldActivateModule holds, and then calls Process on it; this stub never processes
            // input.
            UpdateModules();
            BaseInputModule module = (m_SystemInputModules.Count > 0) ? m_SystemInputModules[0] : null;
            if (module != m_CurrentInputModule)
            {
                if (m_CurrentInputModule != null)
                {
                    m_CurrentInputModule.DeactivateModule();
                }

                m_CurrentInputModule = module;
                if (module != null)
                {
                    module.ActivateModule();
                }
            }
        }
    }
}
