// Stand-in for Unity's LayoutElement: the preferred size a layout group reads (no layout pass runs).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        private float m_PreferredWidth = -1f;
        [SerializeField]
        private float m_PreferredHeight = -1f;

        protected LayoutElement()
        {
        }

        /// <summary>
        /// Unity rebuilds the layout when this changes; this stub only stores it.
        /// </summary>
        public virtual float preferredWidth
        {
            get
            {
                return m_PreferredWidth;
            }
            set
            {
                m_PreferredWidth = value;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                return m_PreferredHeight;
            }
            set
            {
                m_PreferredHeight = value;
            }
        }
    }
}
