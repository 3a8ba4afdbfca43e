// Stand-in for Unity's UI Text: keeps the string and its font settings; draws nothing.

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private Font m_Font;
        [SerializeField]
        private int m_FontSize = 14;
        [SerializeField]
        private bool m_RichText = true;
        [SerializeField]
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField]
        protected string m_Text = string.Empty;

        private TextGenerator m_TextCache;
        private TextGenerator m_TextCacheForLayout;

        protected bool m_DisableFontTextureRebuiltCallback = false;

        protected Text()
        {
            useLegacyMeshGeneration = false;
        }

        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_TextCache == null)
                {
                    m_TextCache = new TextGenerator();
                }

                return m_TextCache;
            }
        }

        public TextGenerator cachedTextGeneratorForLayout
        {
            get
            {
                if (m_TextCacheForLayout == null)
                {
                    m_TextCacheForLayout = new TextGenerator();
                }

                return m_TextCacheForLayout;
            }
        }

        public Font font
        {
            get
            {
                return m_Font;
            }
        }

        public virtual string text
        {
            get
            {
                return m_Text;
            }
            set
            {
                // As in Unity, null is stored as the empty string.
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                    {
                        return;
                    }

                    m_Text = string.Empty;
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                }
            }
        }

        public bool supportRichText
        {
            get
            {
                return m_RichText;
            }
        }

        public TextAnchor alignment
        {
            get
            {
                return m_Alignment;
            }
        }

        public int fontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                // Unity also marks layout and vertices dirty when the size changes; here the field
                // is only assigned.
                m_FontSize = value;
            }
        }

        public float pixelsPerUnit
        {
            get
            {
                Canvas localCanvas = canvas;
                // Unity uses the font's size ratio for a non-dynamic font; this stub always takes
                // the canvas scale factor.
                return (localCanvas != null) ? localCanvas.scaleFactor : 1f;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Unity fills every setting, including font, alignment, extents and pivot; here
            // extents is ignored and only size, rich text and color are set.
            TextGenerationSettings settings = new TextGenerationSettings();
            settings.fontSize = m_FontSize;
            settings.richText = m_RichText;
            settings.color = color;
            return settings;
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
        {
            switch (anchor)
            {
                case TextAnchor.LowerLeft: return new Vector2(0f, 0f);
                case TextAnchor.LowerCenter: return new Vector2(0.5f, 0f);
                case TextAnchor.LowerRight: return new Vector2(1f, 0f);
                case TextAnchor.MiddleLeft: return new Vector2(0f, 0.5f);
                case TextAnchor.MiddleCenter: return new Vector2(0.5f, 0.5f);
                case TextAnchor.MiddleRight: return new Vector2(1f, 0.5f);
                case TextAnchor.UpperLeft: return new Vector2(0f, 1f);
                case TextAnchor.UpperCenter: return new Vector2(0.5f, 1f);
                case TextAnchor.UpperRight: return new Vector2(1f, 1f);
                default: return Vector2.zero;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            cachedTextGenerator.Invalidate();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
