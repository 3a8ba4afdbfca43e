// Stand-in for Unity's PointerInputModule: keeps one PointerEventData per touch id.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class PointerInputModule : BaseInputModule
    {
        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        protected bool GetPointerData(int id, out PointerEventData data, bool create)
        {
            if (!m_PointerData.TryGetValue(id, out data) && create)
            {
                data = new PointerEventData(eventSystem);
                m_PointerData.Add(id, data);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The touch's event data, with whether this frame pressed or released it.
        /// </summary>
        protected PointerEventData GetTouchPointerEventData(Touch input, out bool pressed, out bool released)
        {
            PointerEventData data;
            bool created = GetPointerData(input.fingerId, out data, true);
            pressed = created || input.phase == TouchPhase.Began;
            released = input.phase == TouchPhase.Canceled || input.phase == TouchPhase.Ended;
            // Unity sets position and delta on every call and raycasts the touch; this stub only
            // records the first position, as pressPosition.
            if (created)
            {
                data.pressPosition = input.position;
            }

            data.button = PointerEventData.InputButton.Left;
            return data;
        }

        protected void ClearSelection()
        {
            m_PointerData.Clear();
            if (eventSystem != null)
            {
                eventSystem.SetSelectedGameObject(null, new BaseEventData(eventSystem));
            }
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();
            ClearSelection();
        }
    }
}
