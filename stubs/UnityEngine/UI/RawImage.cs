// Stand-in for Unity's RawImage: keeps its texture; draws nothing.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        protected RawImage()
        {
            useLegacyMeshGeneration = false;
        }

        /// <summary>
        /// Gives null without a texture, unlike Unity's fallback texture.
        /// </summary>
        public override Texture mainTexture
        {
            get
            {
                return m_Texture;
            }
        }

        public Texture texture
        {
            get
            {
                return m_Texture;
            }
            set
            {
                if (m_Texture != value)
                {
                    m_Texture = value;
                    SetMaterialDirty();
                }
            }
        }
    }
}
