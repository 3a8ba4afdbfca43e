// Stand-in for Unity's LayoutGroup: the padding of a layout group (no layout pass runs).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset();

        protected LayoutGroup()
        {
        }

        public RectOffset padding
        {
            get
            {
                return m_Padding;
            }
        }
    }
}
