/*
 * Keeps a binary tree of rectangles that divides the shared atlas texture into used and free
 * space. Insert walks the tree depth first and splits a free leaf into a slot the image's size
 * plus a padded remainder, and it claims a leaf when the size matches exactly. When a texture
 * arrives, AsyncFinished calls Build, which blits it into RuntimeAtlas.renderTexture through
 * copyMaterial at this node's rectangle and at every rectangle below it. RecalculateUvRect then
 * turns pixel rectangles into normalised UVs and rebuilds the sprites. Nodes read RuntimeAtlas's
 * static size, texture and material, so these must exist before any of these methods run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AtlasNode {
	public string name = "Unknown";
	public Color color = Color.white;
	public Rect rc = new Rect(0, 0, 0, 0); // 当前的矩形框
	public AtlasNode[] child;
	public bool hasImage;
	public bool imageLoaded = false;
	
	public int sortIndex;
	
	public Rect uvRect;
	public Sprite Sprite;
	
	public RalroRoBundleObject BundleObject;
	public int LeafIndex;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked with no subscribers; AsyncFinished nulls it
    /// after invoking it, so listeners fire at most once.
    /// </summary>
    public event Action OnAsyncFinished = () => {	};

    public AtlasNode(int i)
	{
		LeafIndex = i;
	}

    private static readonly int TEXTURE_PADDING = 2;

    public RalroRoBundleObject bundleObj;

	public void AsyncFinished(Texture2D texture)
	{
        if (texture)
        {
            texture.filterMode = FilterMode.Bilinear;
            Build(texture);
            imageLoaded = true;
            RecalculateUvRect();

            if (bundleObj != null)
            {
                bundleObj.Unload();
                bundleObj = null;
            }
        }
        // Runs even when the texture is null, so waiting callers are still told that loading
        // ended.
        if (OnAsyncFinished != null)
        {
            OnAsyncFinished();
        }
        OnAsyncFinished = null;
	}

    private static readonly bool BLEED = false;

    // 将图块插入空间
    public AtlasNode Insert(int width, int height, int index = 0) {
		// Search is depth first and tries the first child before the second; null means no free
		// leaf can hold the size.
		if (child != null) { // 如果当前节点已经被分割
			AtlasNode newNode = child[0].Insert(width, height, index); // 尝试插入到第一个子节点
			if (newNode != null) {
				return newNode;
			}
			return child[1].Insert(width, height, index); // 插入到第二个子节点
		} else {
			if (hasImage) { // 如果节点已经有图块
				return null;
			}
			// 如果图块不适合当前剩余空间
			if (!ImageFits(width, height, rc)) {
				return null;
			}
			// 如果图块刚好填满当前空间
			if (PerfectFit(width, height, rc)) {
				hasImage = true;
				sortIndex = index;
				color = ColorExtension.Random();
				return this;
			}
			// 创建两个子节点
			child = new AtlasNode[2];
			child[0] = new AtlasNode(0);
			child[1] = new AtlasNode(1);

			// 计算水平和垂直方向的剩余空间
			float xExcess = rc.width - width;
			float yExcess = rc.height - height;
			// Splits along the axis with more spare room. Example: free 100x60, image 30x20:
			// xExcess 70 > yExcess 40, so child0 is 30x60 and child1 starts at x+32 with width 68.
			// Child0 then splits into 30x20 and a 30x38 remainder at y+22, and the 30x20 is a
			// perfect fit.
			if (xExcess > yExcess) {
                        // 如果水平方向剩余空间大于垂直方向剩余空间的处理方式
                    child[0].rc = new Rect(rc.xMin, rc.yMin, width, rc.height);
                    // The 2-pixel gap is taken from the remainder, so both children stay inside
                    // rc; if less than 2 pixels spare, the remainder's size is zero or negative
                    // and ImageFits rejects every image.
                    child[1].rc = new Rect(rc.xMin + width + TEXTURE_PADDING, rc.yMin, rc.width - (width + TEXTURE_PADDING), rc.height);
                
            } else {
                // 如果垂直方向剩余空间大于等于水平方向剩余空间的处理方式
                child[0].rc = new Rect(rc.xMin, rc.yMin, rc.width, height);
                child[1].rc = new Rect(rc.xMin, rc.yMin + height + TEXTURE_PADDING, rc.width, rc.height - (height + TEXTURE_PADDING));
                
            }
            return child[0].Insert (width, height, index);
		}
	}

	/// <summary>
	/// Checks this node and then every descendant; an unnamed node matches only the text "Unknown".
	/// </summary>
	public bool Contains(string search)
	{
		if (name == search) {
			return true;
		}

		if (child != null)
		{
			if(child[0].Contains(search))
				return true;
			
			if(child[1].Contains(search))
				return true;
		}

		return false;
	}
	
	static bool ImageFits(int width, int height, Rect rect) {
		return rect.width >= width && rect.height >= height;
	}

	static bool PerfectFit(int width, int height, Rect rect) {
		return rect.width == width && rect.height == height;
	}

	/// <summary>
	/// Collects only occupied nodes, in pre-order, appending to the caller's list.
	/// </summary>
	public void GetNames(ref List<string> result)
	{
		if (hasImage) {
			result.Add(name);
		}

		if (child != null)
		{
			if(child[0] != null)
				child[0].GetNames(ref result);
			if(child[1] != null)
				child[1].GetNames(ref result);
		}
	}

	public void GetBounds(ref List<AtlasNode> result)
	{
		if (hasImage) {
			result.Add(this);
		}
		
		if (child != null)
		{
			if(child[0] != null)
				child[0].GetBounds(ref result );
			if(child[1] != null)
				child[1].GetBounds(ref result);
		}
	}

	public void Clear()
	{
		if (child != null)
		{
			if(child[0] != null)
				child[0].Clear();
			if(child[1] != null)
				child[1].Clear();
		}
	}

	public void RecalculateUvRect()
	{
		if (child != null)
		{
			if(child[0] != null)
				child[0].RecalculateUvRect();
			if(child[1] != null)
				child[1].RecalculateUvRect();
		}
		
		if (hasImage) {

			// Insets the rect by one pixel on the left and trims 2 pixels of width and 1 of
			// height, then divides by the texture size. Example: rc (64,0,32,32) on a 256 texture
			// gives x 65/256 and width 30/256.
			uvRect.x = (rc.x + 1) / RuntimeAtlas.renderTexture.width;
			uvRect.y = rc.y / RuntimeAtlas.renderTexture.height;
			
			if (LeafIndex == 0) {
				uvRect.width = (rc.width - 2) / RuntimeAtlas.renderTexture.width;
				uvRect.height =  (rc.height - 1) / RuntimeAtlas.renderTexture.height;
			}
			else
			{
				uvRect.width =  (rc.width - 2) / RuntimeAtlas.renderTexture.width;
				uvRect.height =  (rc.height - 1) / RuntimeAtlas.renderTexture.height;
			}
		}
		
		// Uses the manifest's sprite settings when a bundle is attached; otherwise it uses a
		// centre pivot, 100 pixels per unit and a full-rect mesh.
		if (BundleObject != null) {
			Sprite = Sprite.Create(Texture2D.blackTexture, 
			                       uvRect, 
			                       BundleObject.Manifest.Sprite.Pivot.vector, 
			                       BundleObject.Manifest.Sprite.PixelsPerUnit, 
			                       BundleObject.Manifest.Sprite.Extrude, 
			                       (SpriteMeshType)BundleObject.Manifest.Sprite.MeshTypeInternal, 
			                       BundleObject.Manifest.Sprite.Border.vector);
		}
		else
		{
			Sprite = Sprite.Create(Texture2D.blackTexture, uvRect, new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect, new Vector4(0, 0, 0, 0));
		}
	}

	/// <summary>
	/// Call after RuntimeAtlas.Size has grown by size. A free leaf whose right or far edge touched
	/// the old border grows by that amount, so the new area joins existing free space. Example:
	/// growing from 256 to 512 widens a free leaf that ends at x 256 by 256.
	/// </summary>
	public void IncreaseSize(Vector2 size, bool topLeft)
	{
		if (child != null)
		{
			if(child[0] != null)
				child[0].IncreaseSize(size,false);
			if(child[1] != null)
				child[1].IncreaseSize(size,topLeft);
			return;
		}

		if (!hasImage)
		{
			if (rc.x + rc.width == RuntimeAtlas.Size.x - size.x)
			{
				rc.width += size.x;
			}
			if (rc.y + rc.height == RuntimeAtlas.Size.y - size.y) {
				rc.height += size.y;
			}
		}
	}
	
	public void DrawGizmos()
	{
		Gizmos.color = color;
		
		if (child != null)
		{
			if(child[0] != null)
				child[0].DrawGizmos();
			
			if(child[1] != null)
				child[1].DrawGizmos();
		}
		else if (hasImage)
		{
			Gizmos.DrawWireCube(rc.center, rc.size);
		}
		else
		{
			Gizmos.DrawWireCube(rc.center, rc.size);
			
			// Free leaves on the right or far atlas edge are tinted green; other free leaves use
			// their own colour.
			if (rc.x + rc.width == RuntimeAtlas.Size.x)
			{
				Gizmos.color = Color.green.SetAlpha(.2f);
			}
			else if (rc.y + rc.height == RuntimeAtlas.Size.y)
			{
				Gizmos.color = Color.green.SetAlpha(.2f);
			}
			else
			{
				Gizmos.color = color.SetAlpha(.2f);
			}

			Gizmos.DrawCube(rc.center, rc.size);
		}
	}

	public void Build(Texture image)
	{
		if (child != null)
		{
			if(child[0] != null)
				child[0].Build(image);
			
			if(child[1] != null)
				child[1].Build(image);
		}

		if (image != null)
		{
            Vector4 parameter = Vector4.zero;
			// Example: with a 256 texture and rc x 64 and width 32, x is (128-256+32)/32 = -3 and
			// z is 32/256 = 0.125.
			parameter.x = (2 * rc.x - RuntimeAtlas.renderTexture.width + rc.width) / rc.width;
			parameter.y = (2 * rc.y - RuntimeAtlas.renderTexture.height + rc.height) / rc.height;
			parameter.z = rc.width / RuntimeAtlas.renderTexture.width;
			parameter.w = rc.height / RuntimeAtlas.renderTexture.height;

			RuntimeAtlas.copyMaterial.SetVector ("_Parameter",
            parameter);

            // The target rectangle reaches the material only through _Parameter, so SetVector must
            // come before the Blit.
            Graphics.Blit(image, RuntimeAtlas.renderTexture, RuntimeAtlas.copyMaterial);

            RecalculateUvRect ();
		}
	}
}
