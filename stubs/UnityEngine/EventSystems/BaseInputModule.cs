// Stand-in for Unity's BaseInputModule: an input module of the EventSystem on the same object (no input device feeds it).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's, this base declares no abstract Process, so no module here ever handles
    /// input.
    /// </summary>
    [RequireComponent(typeof(EventSystem))]
    public abstract class BaseInputModule : UIBehaviour
    {
        private EventSystem m_EventSystem;

        protected EventSystem eventSystem
        {
            get
            {
                return m_EventSystem;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystem = GetComponent<EventSystem>();
            if (m_EventSystem != null)
            {
                m_EventSystem.UpdateModules();
            }
        }

        protected override void OnDisable()
        {
            if (m_EventSystem != null)
            {
                m_EventSystem.UpdateModules();
            }

            base.OnDisable();
        }

        public virtual void ActivateModule()
        {
        }

        public virtual void DeactivateModule()
        {
        }
    }
}
