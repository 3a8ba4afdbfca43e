/*
 * Packs sprite textures into one shared render texture at runtime. GetTexture looks up a bundle
 * object's GUID in a dictionary. On a miss it asks the AtlasNode tree for free space, growing the
 * atlas by SizeStep on both sides until the sprite fits, then loads the texture and hands it to
 * the node. Growth replaces the render texture, copies the old content into the new one and
 * recomputes UVs, after which every registered IRuntimeAtlasChanged listener is told. Reset drops
 * the tree, the texture and the lookup, so the next request starts from an empty atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class RuntimeAtlas
{
	[NonSerialized]
	public static RenderTexture renderTexture;

	/// <summary>
	/// Notified after any call that grew the atlas. The HashSet keeps one registration per
	/// listener.
	/// </summary>
	public static HashSet<IRuntimeAtlasChanged> OnTextureChanged = new HashSet<IRuntimeAtlasChanged> ();

	private static Material m_copyMaterial,
	m_renderTexturecopyMaterial;

	private static Dictionary<string, AtlasNode> NodeDictionary = new Dictionary<string, AtlasNode> ();

	public static AtlasNode root;
	public static int SizeStep = 300;
	private static Vector2 size;
	/// <summary>
	/// With a factor of 1, requested sizes equal the sprite's own pixel size.
	/// </summary>
	private static readonly float DownSampling = 1;

	static RuntimeAtlas ()
	{
		Reset ();
		CoroutineHandler.OnApplicationQuitEvent += new Action (CoroutineHandler_OnApplicationQuitEvent);
	}

	public static Material copyMaterial {
		get{ 
			if (m_copyMaterial == null) {
				m_copyMaterial = new Material (Shader.Find ("RalroRo/RuntimeCopy"));
			}
			return m_copyMaterial;
		}
	}
	public static Material renderTexturecopyMaterial {
		get{ 
			if (m_renderTexturecopyMaterial == null) {
				m_renderTexturecopyMaterial = new Material (Shader.Find ("RalroRo/RenderTextureCopy"));
			}
			return m_renderTexturecopyMaterial;
		}
	}

	public static Vector2 Size {
		get{ return size; }
	}

	static void CoroutineHandler_OnApplicationQuitEvent ()
	{
		Reset ();
	}

	public static void Reset ()
	{
		root = null;
		renderTexture = null;
		size = Vector2.zero;
		NodeDictionary = new Dictionary<string, AtlasNode> ();
	}

	/// <summary>
	/// Recreates the root lazily after a Reset. Its rect starts empty, and IncreaseAtlasSize widens
	/// it.
	/// </summary>
	private static void Init ()
	{
		if (root == null) {
			root = new AtlasNode (0);
			root.rc = new Rect (0, 0, 0, 0);
			NodeDictionary = new Dictionary<string, AtlasNode> ();
		}
	}

	public static AtlasNode GetTexture (RalroRoBundleObject bundleObj, bool createSprite = false, Action onfinish = null, bool async = true)
	{
		Init ();
		AtlasNode node = null;

		// Objects without a GUID or a sprite manifest all share one white node, created the first
		// time it is needed.
		if (bundleObj == null || string.IsNullOrEmpty (bundleObj.GUID) || bundleObj.Manifest == null || bundleObj.Manifest.Sprite == null) {
			if (!NodeDictionary.TryGetValue ("white", out node)) {
				WhiteObj = GetWhiteTexture ();
				node = WhiteObj;
			}
			return node;
		}
		if (!NodeDictionary.TryGetValue (bundleObj.GUID, out node)) {
			bool isRemoveBitmap = false;
			// Growth stops once the width reaches 4096. With a step of 300 the last attempt runs
			// at 4200, because 3900 still passes the check.
			while (node == null && size.x < 4096) {
				Vector2 v = new Vector2 ((int)bundleObj.Manifest.Sprite.Rect.Width, (int)bundleObj.Manifest.Sprite.Rect.Height);
				v *= DownSampling;
				node = root.Insert ((int)v.x, (int)v.y);
				if (node == null) {
					IncreaseAtlasSize ();
					isRemoveBitmap = true;
				}
			}
			NodeDictionary.Add (bundleObj.GUID, node);
			if (node != null) {
				node.BundleObject = bundleObj;
				node.RecalculateUvRect ();
				node.bundleObj = bundleObj;
				// In async mode, onfinish is attached to the node and fires through AsyncFinished
				// once the texture loads. In sync mode, onfinish is never attached, and a null
				// texture leaves the node unfilled.
				if (async) {
					node.OnAsyncFinished += onfinish;
					bundleObj.LoadAssetAsync<Texture2D> (t => {
						node.AsyncFinished (t);
					});
				} else {
					Texture2D text = bundleObj.LoadAsset<Texture2D> ();
					if (text != null) {
						node.AsyncFinished (text);
					}
				}
			}
			NodeDictionary [bundleObj.GUID] = node;
			if (isRemoveBitmap) {
				foreach (var item in OnTextureChanged) {
					item.OnTextureChanged ();
				}
			}
		} else {
			//object is already in the atlas
			if (node != null && !node.imageLoaded) {
				// A cached node whose image is still loading gets the callback queued. If the
				// image is already loaded, onfinish is not called.
				node.OnAsyncFinished += onfinish;
			}
		}
		return node;
	}

	private static AtlasNode GetWhiteTexture ()
	{
		AtlasNode node = null;
		bool isRemoveBitmap = false;
		Texture2D myDexture2D = Texture2D.whiteTexture;
		while (node == null && size.x < 4096) {
			Vector2 v = new Vector2 (myDexture2D.width, myDexture2D.height);
			node = root.Insert ((int)v.x, (int)v.y);
			if (node == null) {
				IncreaseAtlasSize ();
				isRemoveBitmap = true;
			}
		}
		NodeDictionary.Add ("white", node);
		if (node != null) {
			node.RecalculateUvRect ();
			node.AsyncFinished (myDexture2D);
		}
		NodeDictionary ["white"] = node;
		if (isRemoveBitmap) {
			foreach (var item in OnTextureChanged) {
				item.OnTextureChanged ();
			}
		}
		return node;
	}

	private static void IncreaseAtlasSize ()
	{
		size += new Vector2 (SizeStep, SizeStep);

		//changing TextureAtlas
		if (renderTexture == null) {
			renderTexture = new RenderTexture ((int)size.x, (int)size.y, 24, RenderTextureFormat.Default);
			renderTexture.filterMode = FilterMode.Bilinear;
			renderTexture.Create ();
			Graphics.SetRenderTarget (renderTexture);
			GL.Clear (true, true, Color.clear);
			Graphics.SetRenderTarget (null);
		} else {
			var copy = new RenderTexture ((int)size.x, (int)size.y, 24, RenderTextureFormat.Default);
			copy.filterMode = FilterMode.Bilinear;
			copy.Create ();
			Graphics.SetRenderTarget (copy);

			GL.Clear (true, true, Color.clear);
			Graphics.SetRenderTarget (null);
			// Worked example: growing from 300 to 600 gives an offset of (300-600)/300 = -1 and a
			// scale of 300/600 = 0.5 on each axis, passed to the copy shader as _Parameter.
			var v4 = new Vector4 ();
			v4.x = ((0 - size.x + renderTexture.width) / (renderTexture.width));//offset x
			v4.y = ((0 - size.y + renderTexture.height) / (renderTexture.height));//offset y
			v4.z = (renderTexture.width / size.x);//scale x
			v4.w = (renderTexture.height / size.y);//scale y
			renderTexturecopyMaterial.SetVector ("_Parameter", v4);
			Graphics.Blit (renderTexture, copy, renderTexturecopyMaterial);
			// The old texture is released only after its content has been blitted into the new
			// one.
			renderTexture.Release ();
			renderTexture = null;
			renderTexture = copy;
		}
		// The tree's bounds grow by the same step so new nodes can use the added area, and UVs are
		// recomputed against the larger size.
		root.rc.width += SizeStep;
		root.rc.height += SizeStep;
		root.IncreaseSize (new Vector2 (SizeStep, SizeStep), true);
		root.RecalculateUvRect ();
	}

	public static AtlasNode WhiteObj;

	public static void DrawGizmos ()
	{
	}
}
