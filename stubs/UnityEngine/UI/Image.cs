// Stand-in for Unity's UI Image: keeps the sprite, fill amount and aspect setting; draws nothing.
namespace UnityEngine.UI
{
    /// <summary>
    /// mainTexture is not overridden here, so it stays null with a sprite set; Unity's Image
    /// returns the sprite's texture.
    /// </summary>
    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private bool m_PreserveAspect = false;
        [SerializeField]
        private float m_FillAmount = 1f;

        protected Image()
        {
            useLegacyMeshGeneration = false;
        }

        public Sprite sprite
        {
            get
            {
                return m_Sprite;
            }
            set
            {
                if (m_Sprite != value)
                {
                    m_Sprite = value;
                    SetAllDirty();
                }
            }
        }

        public bool preserveAspect
        {
            get
            {
                return m_PreserveAspect;
            }
            set
            {
                m_PreserveAspect = value;
            }
        }

        public float fillAmount
        {
            get
            {
                return m_FillAmount;
            }
            set
            {
                m_FillAmount = System.Math.Min(System.Math.Max(value, 0f), 1f);
            }
        }
    }
}
