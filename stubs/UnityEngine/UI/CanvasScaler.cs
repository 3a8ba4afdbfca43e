// Stand-in for Unity's CanvasScaler: sets its Canvas's scale factor each frame (constant pixel size: the screen is not measured).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField]
        protected float m_ScaleFactor = 1f;

        private Canvas m_Canvas;

        protected CanvasScaler()
        {
        }

        // The screen is not measured, so the reference resolution and match change nothing.
        public Vector2 referenceResolution
        {
            set
            {
            }
        }

        public float matchWidthOrHeight
        {
            set
            {
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_Canvas = GetComponent<Canvas>();
            Handle();
        }

        protected override void OnDisable()
        {
            if (m_Canvas != null)
            {
                m_Canvas.scaleFactor = 1f;
            }

            base.OnDisable();
        }

        protected virtual void Update()
        {
            Handle();
        }

        protected virtual void Handle()
        {
            if (m_Canvas == null)
            {
                return;
            }

            m_Canvas.scaleFactor = m_ScaleFactor;
        }
    }
}
