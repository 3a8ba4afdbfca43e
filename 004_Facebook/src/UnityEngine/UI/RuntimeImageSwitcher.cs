/*
 * Draws a UI quad textured either from a region of a shared runtime atlas or from a separately
 * loaded texture. Setting textureObj requests an atlas node; until that node is loaded, the alpha
 * multiplier stays at zero and UpdateGeometry skips the mesh. The load callback then reruns
 * UpdateGeometry, which starts a short fade-in. On world-space canvases LateUpdate calls
 * OnBecameVisible once the rect overlaps the camera's view, which joins the atlas's change list
 * and pushes the texture to the renderer. RuntimeImageSwitcher swaps between two texture objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using RalroRo.Extensions;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RuntimeRawImage))]
	public class RuntimeImageSwitcher : UIBehaviour
	{
		public RalroRoBundleObject OffSprite;
		public RalroRoBundleObject OnSprite;
		private RuntimeRawImage graphic;
		[SerializeField] private bool isOn = false;
		private RuntimeRawImage Graphic
		{
			get
			{
				if (!graphic)
				{
					graphic = GetComponent<RuntimeRawImage>();
				}
				return graphic;
			}
		}
		public bool IsOn
		{
			get { return isOn; }
			// Assigning through textureObj starts the atlas lookup or load for the chosen object
			// even when isOn did not change; that setter returns early only when the object itself
			// is the same.
			set
			{
				isOn = value;
				Graphic.textureObj = isOn ? OnSprite : OffSprite;
			}
		}
	}

	[AddComponentMenu("UI/Runtime Raw Image")]
	public class RuntimeRawImage : MaskableGraphic, IRuntimeAtlasChanged, IPreload
	{

		[SerializeField] private bool m_UseAtlas = true;
		[SerializeField]
		[FormerlySerializedAs("m_Tex")]
		private RalroRoBundleObject m_TextureObj;
		[SerializeField] private bool m_PreserveAspect;

		protected RuntimeRawImage()
		{
			useLegacyMeshGeneration = false;
		}

		public bool preserveAspect
		{
			get { return m_PreserveAspect; }
			set
			{
				if (SetPropertyUtility.SetStruct(ref m_PreserveAspect, value))
					SetVerticesDirty();
			}
		}
		public RalroRoBundleObject textureObj
		{
			get
			{
				return m_TextureObj;
			}
			set
			{
				if (m_TextureObj == value)
					return;

				m_TextureObj = value;


				if (UseAtlas)
				{
					Debug.Log(rectTransform.sizeDelta);
					var node = RuntimeAtlas.GetTexture(m_TextureObj, false, OnImageLoadedToAtlas);
					if (node != null && !node.imageLoaded)
					{
						// A zero alpha multiplier makes UpdateGeometry skip the mesh until the
						// image is in the atlas, and marks the image for a fade-in once it is.
						internalAlpha = 0;
					}
				}

				UpdateGeometry();
			}

		}

		public bool UseAtlas
		{
			get
			{
				return m_UseAtlas;
			}
			set
			{
				m_UseAtlas = value;
			}
		}
		private bool nonAtlasImageLoaded;
		public bool ImageLoaded
		{
			get
			{
				// Atlas mode asks the atlas for the node on every read; non-atlas mode reports the
				// flag set by the async load callbacks.
				return m_UseAtlas ? node != null && node.imageLoaded : nonAtlasImageLoaded;
			}
		}
		public override void SetVerticesDirty()
		{
			base.SetVerticesDirty();
		}

		Texture m_mainTexture;
		public override Texture mainTexture
		{
			get
			{

				// The texture is resolved lazily: atlas mode always yields the atlas render
				// texture, while non-atlas mode starts an async load and returns null until its
				// callback stores the result.
				var isDefault = m_mainTexture == null;
				if (isDefault)
				{
					if (UseAtlas)
					{
						m_mainTexture = RuntimeAtlas.renderTexture;
					}
					else
					{
						nonAtlasImageLoaded = false;
						textureObj.LoadAssetAsync<Texture2D>((t) =>
						{
							if (t == null)
								return;
							t.filterMode = FilterMode.Point;
							m_mainTexture = t;
							nonAtlasImageLoaded = true;
							OnTextureChanged();
						});
					}
				}
				return m_mainTexture;
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			// Leaving the atlas's change list stops a disabled image from receiving texture
			// updates; OnBecameVisible adds it back.
			if (UseAtlas)
				RuntimeAtlas.OnTextureChanged.Remove(this);
		}

		bool visible;
		public void OnBecameVisible()
		{
			OnCanvasGroupChanged();
			if (!raycastTarget)
				GraphicRegistry.UnregisterGraphicForCanvas(canvas, this);
			if (UseAtlas)
				RuntimeAtlas.OnTextureChanged.Add(this);
			OnTextureChanged();
			base.OnEnable();
		}
		Vector3[] v = new Vector3[4];
        private void LateUpdate()
        {
			// Images under a nearly transparent canvas group (alpha below 0.1) are not tested, and
			// this culling applies only to world-space canvases.
			if (m_GroupsAlpha < 0.1f || visible)
				return;
			if (canvas.renderMode != RenderMode.WorldSpace)
				return;
			rectTransform.GetWorldCorners(v);
			var viewPosition = canvas.worldCamera.transform.position.SetZ(0);
			// Visible height at the z = 0 plane for a perspective camera on the negative z side:
			// at z = -10 with a 60° field of view, 2 × 10 × tan 30° ≈ 11.55 units, and a 16:9
			// aspect gives a width of about 20.5.
			float cameraHeight = 2 * -canvas.worldCamera.transform.position.z * Mathf.Tan(canvas.worldCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float cameraWidth = cameraHeight * canvas.worldCamera.aspect;
			Rect cameraRect = new Rect(viewPosition.x - (cameraWidth * 0.5f), viewPosition.y - (cameraHeight * 0.5f), cameraWidth, cameraHeight);
			Rect rectTrans = new Rect(v[0].x, v[0].y, v[2].x - v[0].x, v[2].y - v[0].y);
			if (visible && !rectTrans.Overlaps(cameraRect, true))
			{
				visible = false;
			}
			else if (!visible && rectTrans.Overlaps(cameraRect, true))
			{
				OnBecameVisible();
				visible = true;
			}
		}
		protected override void OnEnable()
		{
			visible = false;
			// Outside play mode, on screen-space canvases, or under a group alpha above 0.5, the
			// image is treated as visible at once; otherwise it waits for LateUpdate to find it in
			// view.
			if (!Application.isPlaying || (canvas && canvas.renderMode != RenderMode.WorldSpace || m_GroupsAlpha > 0.5f))
			{
				OnBecameVisible();
			}
		}

		protected override void UpdateGeometry()
		{
			// A zero multiplier means the image is not shown yet: once loaded, play mode starts a
			// 0.33 s tween through Fadein and edit mode shows it fully at once; if not loaded, the
			// mesh rebuild is skipped.
			if(internalAlpha <= 0)
            {
				if(ImageLoaded)
                {
					if(Application.isPlaying)
						ActionTween.Start(Fadein, 0.33f);
					else
						internalAlpha = 1;

				}
				else
                {
					internalAlpha = 0;
					return;
				}
			}
			base.UpdateGeometry();
		}

		public void Fadein(float p)
        {
			this.internalAlpha = p;
		}

		float m_internalAlpha = 0;
		private float internalAlpha
        {
			get
            {
				return m_internalAlpha;
            }
			set
            {
				m_internalAlpha = value;
				SetVerticesDirty();
            }
        }

		float m_GroupsAlpha=1;
		bool m_GroupsAllowInteraction;
		private readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();

		/// <summary>
		/// Walks up the hierarchy from this transform, stopping at a group that blocks interaction
		/// or ignores its parents; m_GroupsAlpha ends as the product of the alphas of all groups
		/// seen.
		/// </summary>
		protected override void OnCanvasGroupChanged()
		{
			bool parentGroupAllowsInteraction = true;
			m_GroupsAlpha = 1f;
			Transform t = transform;
			while (t != null)
			{
				t.GetComponents(m_CanvasGroupCache);
				bool shouldBreak = false;
				for (int i = 0; i < m_CanvasGroupCache.Count; i++)
				{
					m_GroupsAlpha *= m_CanvasGroupCache[i].alpha;
					if (!m_CanvasGroupCache[i].interactable)
					{
						parentGroupAllowsInteraction = false;
						shouldBreak = true;
					}

					if (m_CanvasGroupCache[i].ignoreParentGroups)
						shouldBreak = true;
				}
				if (shouldBreak)
					break;

				t = t.parent;
			}

			if (parentGroupAllowsInteraction != m_GroupsAllowInteraction)
			{
				m_GroupsAllowInteraction = parentGroupAllowsInteraction;
			}
		}

		public void OnTextureChanged()
		{
			// Clearing the cache makes the mainTexture read below fetch the atlas render texture
			// again.
			if (UseAtlas)
				m_mainTexture = null;
			// Unity's overloaded equality reports a destroyed component as null, so a callback
			// arriving after destruction stops before touching the renderer.
			if (this == null)
				return;
			canvasRenderer.SetTexture(mainTexture);
			if (textureObj != null)
			{
				UpdateGeometry();
			}
		}
		public AtlasNode node
		{
			get
			{
				return UseAtlas ? RuntimeAtlas.GetTexture(m_TextureObj, false, OnImageLoadedToAtlas) : null;
			}
		}
		void OnImageLoadedToAtlas()
		{
			UpdateGeometry();
		}
		public Rect uvRect
        {
			get
            {
				return UseAtlas ? node.uvRect : new Rect(0, 0, 1, 1);
            }
        }

		public override void SetNativeSize()
		{
			Texture tex = mainTexture;
			if (tex != null)
			{
				// Native size is the region's pixel size: a 2048 × 2048 atlas with a uvRect of
				// 0.125 × 0.0625 gives 256 × 128.
				int w = Mathf.RoundToInt(tex.width * uvRect.width);
				int h = Mathf.RoundToInt(tex.height * uvRect.height);
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = new Vector2(w, h);
			}
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			if (UseAtlas && node == null)
				return;
			if (mainTexture != null)
			{
				var v = GetDrawingDimensions();
				var texCoords = uvRect;

				Color color = this.color;
				// The vertex alpha is the color alpha times the fade multiplier: 0.8 × 0.5 gives
				// 0.4.
				color.a *= m_internalAlpha;
				vh.AddVert(new Vector3(v.x, v.y), color, new Vector2(texCoords.xMin, texCoords.yMin));
				vh.AddVert(new Vector3(v.x, v.w), color, new Vector2(texCoords.xMin, texCoords.yMax));
				vh.AddVert(new Vector3(v.z, v.w), color, new Vector2(texCoords.xMax, texCoords.yMax));
				vh.AddVert(new Vector3(v.z, v.y), color, new Vector2(texCoords.xMax, texCoords.yMin));

				vh.AddTriangle(0, 1, 2);
				vh.AddTriangle(2, 3, 0);
			}
		}
		private Vector4 GetDrawingDimensions()
		{
			var r = GetPixelAdjustedRect();
			if (preserveAspect && textureObj != null && textureObj.Manifest != null && textureObj.Manifest.Sprite!=null)
			{
				var spriteRect = textureObj.Manifest.Sprite.Rect.vector;
				float spriteRatio = spriteRect.width / spriteRect.height;
				float drawingRatio = r.width / r.height;

				// A relatively wider sprite keeps the full width and shrinks the height: a 200 ×
				// 100 sprite in a 100 × 100 rect gets height 50, moved up by 50 × pivot.y, which
				// is 25 with a centred pivot.
				if (spriteRatio > drawingRatio)
				{
					var oldHeight = r.height;
					r.height = r.width * (1 / spriteRatio);
					r.y += (oldHeight - r.height) * rectTransform.pivot.y;
				}
				else
				{
					var oldWidth = r.width;
					r.width = r.height * spriteRatio;
					r.x += (oldWidth - r.width) * rectTransform.pivot.x;
				}
			}
			return new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
		}

		public void OnDrawGizmosSelected()
		{
			RuntimeAtlas.DrawGizmos();
		}

		public string Name => "Loading";

		public void Preload()
		{
		
		}
		
		public Vector2 RectTransformToScreenSpace(RectTransform transform)
		{
			var parentCanvas = gameObject.GetComponentInParents<Canvas>();
			return RectTransformUtility.WorldToScreenPoint(parentCanvas.worldCamera, transform.TransformPoint(transform.rect.min));
		}
		/// <summary>
		/// Calls onfinish once the image can be shown; with no texture object or manifest there is
		/// nothing to wait for, so it finishes at once.
		/// </summary>
		public void AsyncPreload(Action onfinish)
		{
			if (textureObj == null || textureObj.Manifest == null)
			{
				onfinish.Invoke();
				return;
			}
			if (UseAtlas)
			{
				var node = RuntimeAtlas.GetTexture(m_TextureObj, false, () => { onfinish.Invoke(); OnImageLoadedToAtlas(); });
				if (node != null && node.imageLoaded)
				{
					onfinish.Invoke();
				}
			}
			else
			{
				// In non-atlas mode onfinish runs as soon as the load returns, before the texture
				// is checked for null.
				textureObj.LoadAssetAsync<Texture2D>((t) =>
				{
					onfinish.Invoke();
					if (t != null)
					{
						t.filterMode = FilterMode.Point;
						m_mainTexture = t;
						nonAtlasImageLoaded = true;
						OnTextureChanged();
					}
				});
			}
		}
	}
}
