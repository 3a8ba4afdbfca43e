// Stand-in for Unity's UI Graphic: keeps colour, material and raycast state; draws nothing (no mesh is built).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        protected static Material s_DefaultUI = null;
        private static Mesh s_Mesh;

        [SerializeField]
        protected Material m_Material;
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private bool m_RaycastTarget = true;

        private RectTransform m_RectTransform;
        private CanvasRenderer m_CanvasRenderer;

        protected Graphic()
        {
            useLegacyMeshGeneration = true;
        }

        protected static Mesh workerMesh
        {
            get
            {
                if (s_Mesh == null) s_Mesh = new Mesh();
                return s_Mesh;
            }
        }

        /// <summary>
        /// This stub makes its own material from the UI/Default shader, where Unity returns
        /// Canvas.GetDefaultCanvasMaterial().
        /// </summary>
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                {
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                    s_DefaultUI.name = "Default UI Material";
                }

                return s_DefaultUI;
            }
        }

        public virtual Color color
        {
            get
            {
                return m_Color;
            }
            set
            {
                if (!m_Color.Equals(value))
                {
                    m_Color = value;
                    SetVerticesDirty();
                }
            }
        }

        public virtual bool raycastTarget
        {
            get
            {
                return m_RaycastTarget;
            }
            set
            {
                m_RaycastTarget = value;
            }
        }

        protected bool useLegacyMeshGeneration { get; set; }

        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null)
                {
                    m_RectTransform = transform as RectTransform;
                }

                return m_RectTransform;
            }
        }

        public Canvas canvas
        {
            get
            {
                return GetComponentInParent<Canvas>();
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                }

                return m_CanvasRenderer;
            }
        }

        public virtual Material material
        {
            get
            {
                return (m_Material != null) ? m_Material : defaultGraphicMaterial;
            }
            set
            {
                if (m_Material != value)
                {
                    m_Material = value;
                    SetMaterialDirty();
                }
            }
        }

        /// <summary>
        /// Null in this stub, unlike Unity, which returns a white texture.
        /// </summary>
        public virtual Texture mainTexture
        {
            get
            {
                return null;
            }
        }

        public virtual void SetAllDirty()
        {
            SetVerticesDirty();
            SetMaterialDirty();
        }

        // Nothing is rebuilt here, so marking a graphic dirty has no effect.
        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetMaterialDirty()
        {
        }

        // Rendering is inert: no mesh is generated, so OnPopulateMesh is never called from here.
        protected virtual void UpdateGeometry()
        {
        }

        /// <summary>
        /// Unity fills the helper with a quad over the graphic's rect in its colour; this stub
        /// leaves it empty.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

        protected virtual void OnPopulateMesh(Mesh m)
        {
        }

        public virtual void SetNativeSize()
        {
        }

        /// <summary>
        /// Unity snaps this rect, and the point below, to pixels on a pixel-perfect screen-space
        /// canvas; this stub returns them unchanged.
        /// </summary>
        public Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }

        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            return point;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
