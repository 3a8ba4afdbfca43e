using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Rendering;
using UnityEngine.Sprites;

namespace UnityEngine.UI
{
    /// <summary>
    /// Text that draws each &lt;quad sprite=.. style=..&gt; tag as a sprite on its own child
    /// CanvasRenderer, and cuts overflowing text at a word boundary followed by clipPattern.
    /// </summary>
    public class RalroRoText : Text, IMeshModifier
    {
        /// <summary>
        /// Child renderers kept across rebuilds and reused by quad index. Destroyed entries are
        /// pruned on every rebuild, and the pool only grows.
        /// </summary>
        [SerializeField]
        private List<CanvasRenderer> quadRenderersPool = new List<CanvasRenderer>();
        /// <summary>
        /// When the text overflows, this is appended after the last kept word. An empty pattern
        /// turns clipping off.
        /// </summary>
        [SerializeField]
        private string clipPattern = "[...]";
        private List<Quad> quads = new List<Quad>();
        private Material m_QuadMaterial;
        private TextGenerationSettings currentSettings;
        private string textGeneratorInput;
        private readonly UIVertex[] m_TempVerts = new UIVertex[4];
        private IList<UIVertex> uiVertices;
        private static Material stencilTrigger;
        private Material m_QuadMaskMaterial;

        public RalroRoText()
        {
        }

        private Material QuadBaseMaterial
        {
            get
            {
                return (m_QuadMaterial == null) ? defaultGraphicMaterial : m_QuadMaterial;
            }
        }

        public Material QuadMaterial
        {
            get
            {
                // Stencilling is needed when this sits under a mask but is not a Mask itself. The
                // new material is added before the old one is removed, so the shared stencil entry
                // is not dropped and rebuilt in between.
                if (m_StencilValue > 0 && GetComponent<Mask>() == null)
                {
                    Material material = StencilMaterial.Add(QuadBaseMaterial, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                    StencilMaterial.Remove(m_QuadMaskMaterial);
                    m_QuadMaskMaterial = material;
                    foreach (Quad quad in quads)
                    {
                        quad.Renderer.SetMaterial(m_QuadMaskMaterial, quad.Texture);
                    }
                }
                else
                {
                    m_QuadMaskMaterial = QuadBaseMaterial;
                }

                return m_QuadMaskMaterial;
            }
            set
            {
                if (m_QuadMaterial != value)
                {
                    m_QuadMaterial = value;
                    SetMaterialDirty();
                }
            }
        }

        private bool IsPrefab
        {
            get
            {
                return false;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            cachedTextGenerator.Invalidate();
        }

        /// <summary>
        /// When font is null the mesh keeps only this full-rect quad. Otherwise the second FillMesh
        /// below replaces it.
        /// </summary>
        protected override void OnPopulateMesh(Mesh toFill)
        {
            Rect pixelAdjustedRect = GetPixelAdjustedRect();
            Vector4 bounds = new Vector4(pixelAdjustedRect.x, pixelAdjustedRect.y, pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y + pixelAdjustedRect.height);
            Color32 c = color;

            using (VertexHelper vertexHelper = new VertexHelper())
            {
                vertexHelper.AddVert(new Vector3(bounds.x, bounds.y), c, new Vector2(0f, 0f));
                vertexHelper.AddVert(new Vector3(bounds.x, bounds.w), c, new Vector2(0f, 1f));
                vertexHelper.AddVert(new Vector3(bounds.z, bounds.w), c, new Vector2(1f, 1f));
                vertexHelper.AddVert(new Vector3(bounds.z, bounds.y), c, new Vector2(1f, 0f));
                vertexHelper.AddTriangle(0, 1, 2);
                vertexHelper.AddTriangle(2, 3, 0);
                vertexHelper.FillMesh(toFill);
            }

            if (font == null)
            {
                return;
            }

            // Set while the generator runs and cleared at the end, so the generator's own font
            // texture rebuilds do not call back into this graphic.
            m_DisableFontTextureRebuiltCallback = true;
            Vector2 size = rectTransform.rect.size;
            TextGenerationSettings generationSettings = GetGenerationSettings(size);
            generationSettings.richText = true;
            // Also populates the generator, so fontSizeUsedForBestFit below is current for this
            // text and rect.
            string text = PostprocessText();

            if (generationSettings.resizeTextForBestFit)
            {
                generationSettings.fontSize = cachedTextGenerator.fontSizeUsedForBestFit;
            }

            cachedTextGenerator.Populate(text, generationSettings);
            Rect rect = rectTransform.rect;
            Vector2 textAnchorPivot = GetTextAnchorPivot(alignment);
            Vector2 anchorCorner = Vector2.zero;
            anchorCorner.x = ((textAnchorPivot.x != 1f) ? rect.xMin : rect.xMax);
            anchorCorner.y = ((textAnchorPivot.y != 0f) ? rect.yMax : rect.yMin);
            Vector2 snapOffset = PixelAdjustPoint(anchorCorner) - anchorCorner;
            IList<UIVertex> verts = cachedTextGenerator.verts;
            bool insideTag = false;
            int vertexIndex = 0;
            int quadIndex = 0;

            // Drops the four vertices of every character from '<' up to the character before '>'.
            // The '>' itself is kept, so each tag leaves one four-vertex quad, and the index
            // recorded at its '<' points at it.
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                // True from a '<' up to the character before the next '>'.
                insideTag = ((insideTag || character == '<') && character != '>');

                if (character == '<' && quadIndex < quads.Count && string.CompareOrdinal(text, i, "<quad", 0, 5) == 0)
                {
                    // Each '<' is paired with the next quad in the order DrawQuad created them.
                    quads[quadIndex].CharacterPosition = vertexIndex;
                    quadIndex++;
                }

                if (insideTag)
                {
                    verts.RemoveAt(vertexIndex);
                    verts.RemoveAt(vertexIndex);
                    verts.RemoveAt(vertexIndex);
                    verts.RemoveAt(vertexIndex);
                }
                else
                {
                    vertexIndex += 4;
                }
            }

            uiVertices = verts;
            // The generator works in pixels. For example, with 2 pixels per unit a vertex at x=100
            // ends up at x=50.
            float unitsPerPixel = 1f / pixelsPerUnit;
            int drawnVertexCount = verts.Count - 4;

            using (VertexHelper textHelper = new VertexHelper())
            {
                if (snapOffset != Vector2.zero)
                {
                    // j & 3 groups consecutive vertices into quads of four, and each quad is
                    // emitted when its fourth vertex arrives.
                    for (int j = 0; j < drawnVertexCount; j++)
                    {
                        int corner = j & 3;
                        m_TempVerts[corner] = verts[j];
                        m_TempVerts[corner].position *= unitsPerPixel;
                        // Pixel-snapping offset of the anchor corner, applied only when snapping
                        // actually moved it.
                        m_TempVerts[corner].position.x += snapOffset.x;
                        m_TempVerts[corner].position.y += snapOffset.y;

                        if (corner == 3)
                        {
                            textHelper.AddUIVertexQuad(m_TempVerts);
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < drawnVertexCount; k++)
                    {
                        int corner = k & 3;
                        m_TempVerts[corner] = verts[k];
                        m_TempVerts[corner].position *= unitsPerPixel;

                        if (corner == 3)
                        {
                            textHelper.AddUIVertexQuad(m_TempVerts);
                        }
                    }
                }

                textHelper.FillMesh(toFill);
            }
            m_DisableFontTextureRebuiltCallback = false;
        }

        /// <summary>
        /// Adds size= to every quad tag, so the generator reserves the right room. For example, a
        /// best-fit size of 32, SizeScalar 1.5 and canvas scale 2 give size=24.
        /// </summary>
        private string PreProcessTags()
        {
            string text = base.text;
            MatchCollection matchCollection = Regex.Matches(base.text, "<quad sprite=(.+?) style=(.+?)>");

            for (int i = 0; i < matchCollection.Count; i++)
            {
                Match match = matchCollection[i];
                string spriteName = match.Groups[1].Value;
                string styleName = match.Groups[2].Value;
                SpriteQuadStyle spriteQuadStyle = LanguageManager.GetSpriteQuadStyle(styleName);
                float size = cachedTextGenerator.fontSizeUsedForBestFit * spriteQuadStyle.SizeScalar;

                if (canvas)
                {
                    size /= canvas.scaleFactor;
                }

                string replaceWith = string.Format("<quad sprite={0} style={1} size={2}>", spriteName, styleName, size);
                // Replace swaps every identical tag at once, so repeated tags all end up with the
                // same size.
                text = text.Replace(matchCollection[i].Value, replaceWith);
            }

            return text;
        }

        /// <summary>
        /// Rebuilds the quad list and the generator input, then applies clipping. The rich-text
        /// pass must come first so quads exist before the mesh is built.
        /// </summary>
        private string PostprocessText()
        {
            textGeneratorInput = text;
            currentSettings = GetGenerationSettings(rectTransform.rect.size);
            quads.Clear();
            quadRenderersPool.RemoveAll(quadRenderer => quadRenderer == null);

            foreach (CanvasRenderer quadRenderer in quadRenderersPool)
            {
                quadRenderer.Clear();
            }

            if (supportRichText)
            {
                // Populate first so fontSizeUsedForBestFit reflects the raw text before sizes are
                // computed from it.
                cachedTextGenerator.Populate(textGeneratorInput, currentSettings);
                textGeneratorInput = PreProcessTags();
                MatchCollection matchCollection = Regex.Matches(textGeneratorInput, "<quad sprite=(.+?) style=(.+?) size=(.+?)>");

                for (int i = 0; i < matchCollection.Count; i++)
                {
                    Match match = matchCollection[i];
                    string spriteName = match.Groups[1].Value;
                    string styleName = match.Groups[2].Value;

                    DrawQuad(spriteName, styleName, match, i);
                }
            }

            if (!string.IsNullOrEmpty(clipPattern))
            {
                cachedTextGenerator.Populate(textGeneratorInput, currentSettings);

                if (textGeneratorInput.Length > cachedTextGenerator.characterCountVisible)
                {
                    // Backs off 5 characters from the last visible one to leave room for the
                    // marker. For example, 40 visible characters start the space search at index
                    // 35.
                    int searchStart = Mathf.Max(cachedTextGenerator.characterCountVisible - 5, 0);
                    int lastSpace = textGeneratorInput.LastIndexOf(" ", searchStart, StringComparison.InvariantCultureIgnoreCase);

                    // With no space after index 0 the text is left unclipped.
                    if (lastSpace > 0)
                    {
                        textGeneratorInput = textGeneratorInput.Substring(0, lastSpace) + " " + clipPattern;
                    }
                }
            }

            return textGeneratorInput;
        }

        /// <summary>
        /// Creates the Quad for one tag and binds it to the pooled renderer with the same index. A
        /// sprite that is not found only logs a message and adds no quad.
        /// </summary>
        private void DrawQuad(string spriteName, string styleName, Match match, int matchIndex)
        {
            Sprite sprite = LanguageManager.GetSprite(spriteName);
            SpriteQuadStyle spriteQuadStyle = LanguageManager.GetSpriteQuadStyle(styleName);

            if (supportRichText && !IsPrefab)
            {
                RectTransform quadRect = null;

                if (sprite == null)
                {
                    Debug.Log("Sprite Not Found " + spriteName);
                    return;
                }

                // Index of the tag's closing '>' in the processed string.
                int tagEnd = match.Index + match.Length - 1;
                Quad quad = new Quad(sprite, spriteQuadStyle, new IndexRange(tagEnd, tagEnd));
                quad.UsedFontSize = cachedTextGeneratorForLayout.GetPreferredHeight("<quad>", currentSettings) * spriteQuadStyle.SizeScalar;
                quads.Add(quad);

                while (matchIndex >= quadRenderersPool.Count)
                {
                    GameObject quadObject = new GameObject("<quad>", new Type[]
                    {
                        typeof(RectTransform),
                        typeof(CanvasRenderer)
                    });
                    quadObject.transform.SetParent(transform);
                    quadRenderersPool.Add(quadObject.GetComponent<CanvasRenderer>());
                }

                // The child is stretched over the parent with the same pivot and an identity
                // transform. This lets quad vertices, which are in the parent's local space, be
                // used on it directly.
                quadRect = quadRenderersPool[matchIndex].transform as RectTransform;
                quadRect.anchorMax = Vector2.one;
                quadRect.anchorMin = Vector2.zero;
                quadRect.sizeDelta = Vector2.zero;
                quadRect.pivot = this.rectTransform.pivot;
                quadRect.localPosition = Vector3.zero;
                quadRect.localRotation = Quaternion.identity;
                quadRect.localScale = Vector3.one;

                if (quad.Renderer)
                {
                    quad.Renderer.Clear();
                }

                quad.Renderer = quadRenderersPool[matchIndex];
                quad.Renderer.Clear();
                quad.Renderer.SetMaterial(QuadMaterial, quad.Texture);
            }
        }

        /// <summary>
        /// Keeps the quad renderers' stencil material in step whenever the text's own material is
        /// rebuilt.
        /// </summary>
        public override Material GetModifiedMaterial(Material baseMaterial)
        {
            Material result = base.GetModifiedMaterial(baseMaterial);

            if (m_StencilValue > 0 && GetComponent<Mask>() == null)
            {
                Material material = StencilMaterial.Add(QuadMaterial, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                StencilMaterial.Remove(m_QuadMaskMaterial);
                m_QuadMaskMaterial = material;
                foreach (Quad quad in quads)
                {
                    quad.Renderer.SetMaterial(m_QuadMaskMaterial, quad.Texture);
                }
            }

            return result;
        }

        /// <summary>
        /// Releases the stencil material reference and blanks the child renderers while disabled.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            StencilMaterial.Remove(m_QuadMaskMaterial);
            m_QuadMaskMaterial = null;
            for (int i = 0; i < quads.Count; i++)
                quads[i].Clear();
        }

        /// <summary>
        /// Builds a tag without size; the size is added on each rebuild by PreProcessTags.
        /// </summary>
        public static string GenerateQuad(string SpriteName, string Style)
        {
            return string.Format("<quad sprite={0} style={1}>", SpriteName, Style);
        }

        /// <summary>
        /// Moves each quad's vertices out of the text mesh into its own renderer mesh. The
        /// originals are overwritten with default vertices, so the placeholder glyph is not drawn.
        /// </summary>
        public void ModifyMesh(VertexHelper vertexHelper)
        {
            if (!this.IsActive())
            {
                return;
            }

            UIVertex vertex;
            float scale = 1f;

            if (canvas)
            {
                scale = 1f / canvas.scaleFactor;
            }

            Vector2[] uvPositions = new Vector2[4];

            for (int i = 0; i < quads.Count; i++)
            {
                Rect uvRect = quads[i].UVRect;

                // Corners in the generator's vertex order: top-left, top-right, bottom-right,
                // bottom-left.
                uvPositions[0] = new Vector2(uvRect.min.x, uvRect.max.y);
                uvPositions[1] = new Vector2(uvRect.max.x, uvRect.max.y);
                uvPositions[2] = new Vector2(uvRect.max.x, uvRect.min.y);
                uvPositions[3] = new Vector2(uvRect.min.x, uvRect.min.y);

                quads[i].Vertices.Clear();

                if (quads[i].CharacterPosition < 0)
                {
                    continue;
                }

                quads[i].RectTransform.localScale = new Vector3(scale, scale, 1f);

                for (int j = 0; j < 4; j++)
                {
                    vertex = uiVertices[quads[i].CharacterPosition + j];
                    vertex.position += Vector3.up * quads[i].GetVerticalOffset();
                    vertex.uv0 = uvPositions[j];
                    quads[i].Vertices.Add(vertex);
                    vertexHelper.SetUIVertex(default(UIVertex), quads[i].CharacterPosition + j);
                }
            }

            for (int k = 0; k < quads.Count; k++)
            {
                int characterPosition = quads[k].CharacterPosition;

                // A quad whose vertices lie past the end of the mesh (for example, clipped away)
                // is blanked instead of drawn.
                if (characterPosition < 0 || characterPosition + 3 > uiVertices.Count)
                {
                    quads[k].Clear();
                }
                else
                {
                    int count = quads[k].Vertices.Count;
                    Color32 c = quads[k].Vertices[0].color;
                    // Uses the text colour when the style respects colourization. Otherwise it
                    // uses white, keeping the text's alpha only if ColorizeAlpha is set.
                    c = ((!quads[k].Style.ShouldRespectColorization) ? ((!quads[k].Style.ColorizeAlpha) ? ((Color32)Color.white) : ColorExtension.SetAlpha32((Color32)Color.white, c.a)) : c);

                    using (VertexHelper quadHelper = new VertexHelper())
                    {
                        List<UIVertex> vertices = quads[k].Vertices;
                        quadHelper.AddVert(vertices[0].position, c, vertices[0].uv0);
                        quadHelper.AddVert(vertices[1].position, c, vertices[1].uv0);
                        quadHelper.AddVert(vertices[2].position, c, vertices[2].uv0);
                        quadHelper.AddVert(vertices[3].position, c, vertices[3].uv0);
                        quadHelper.AddTriangle(0, 1, 2);
                        quadHelper.AddTriangle(2, 3, 0);
                        Mesh mesh = workerMesh;
                        quadHelper.FillMesh(mesh);
                        quads[k].Renderer.SetMesh(mesh);
                    }
                }
            }
        }

        public void ModifyMesh(Mesh mesh)
        {
            if (!this.IsActive())
            {
                return;
            }

            // Wraps the older Mesh-based entry point around the VertexHelper version.
            VertexHelper vertexHelper = new VertexHelper(mesh);
            ModifyMesh(vertexHelper);
            vertexHelper.FillMesh(mesh);
            vertexHelper.Dispose();
        }

        private class Quad
        {
            public Quad(Sprite sprite, SpriteQuadStyle style, IndexRange indexRange)
            {
                Style = style;
                this.Sprite = sprite;
                Vertices = new List<UIVertex>();
                CharacterPosition = -1;
            }

            public float UsedFontSize { get; set; }

            public float GetVerticalOffset()
            {
                // For example, an offset of 0.2, font size 20 and scalar 1.5 raise the quad by 6
                // units.
                return Style.VerticalOffset * UsedFontSize * Style.SizeScalar;
            }


            public CanvasRenderer Renderer { get; set; }

            public RectTransform RectTransform
            {
                get
                {
                    return (Renderer == null) ? null : (Renderer.transform as RectTransform);
                }
            }

            public int CharacterPosition { get; set; }

            public SpriteQuadStyle Style { get; private set; }

            public Sprite Sprite { get; private set; }

            public Texture2D Texture
            {
                get
                {
                    return (Sprite == null) ? null : Sprite.texture;
                }
            }

            public Rect UVRect
            {
                get
                {
                    // Without a sprite the full texture rect is used.
                    if (Sprite == null)
                    {
                        return new Rect(0f, 0f, 1f, 1f);
                    }

                    Vector4 outerUV = DataUtility.GetOuterUV(Sprite);
                    return new Rect(outerUV.x, outerUV.y, outerUV.z - outerUV.x, outerUV.w - outerUV.y);
                }

            }

            public void Clear()
            {
                if (Renderer)
                {
                    Renderer.Clear();
                }
            }

            public List<UIVertex> Vertices { get; private set; }
        }
    }
}
