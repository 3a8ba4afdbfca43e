// Stand-in for Unity's CanvasScaler: sets its Canvas's scale factor each frame (constant pixel size: the screen is not measured).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        [SerializeField]
        protected float m_ScaleFactor = 1f;
        [SerializeField]
        protected Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField]
        protected float m_MatchWidthOrHeight = 0f;

        private Canvas m_Canvas;

        protected CanvasScaler()
        {
        }

        public Vector2 referenceResolution
        {
            get
            {
                return m_ReferenceResolution;
            }
            set
            {
                m_ReferenceResolution = value;
            }
        }

        public float matchWidthOrHeight
        {
            get
            {
                return m_MatchWidthOrHeight;
            }
            set
            {
                m_MatchWidthOrHeight = value;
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
