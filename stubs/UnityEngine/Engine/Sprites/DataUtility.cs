// Stand-in for Unity's Sprites.DataUtility: a sprite's UV rectangle within its texture.
namespace UnityEngine.Sprites
{
	public sealed class DataUtility
	{
		private DataUtility()
		{
		}

		// (xMin, yMin, xMax, yMax) of the sprite's rect, as fractions of its texture's size.
		public static Vector4 GetOuterUV(Sprite sprite)
		{
			Texture2D texture = sprite.texture;
			if (texture == null || texture.width == 0 || texture.height == 0)
			{
				return new Vector4(0f, 0f, 1f, 1f);
			}
			Rect rect = sprite.rect;
			float w = texture.width;
			float h = texture.height;
			return new Vector4(rect.xMin / w, rect.yMin / h, rect.xMax / w, rect.yMax / h);
		}
	}
}
