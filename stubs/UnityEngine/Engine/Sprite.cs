// Stand-in for Unity's Sprite: a rectangle of a texture (pivot, pixels per unit and border are not kept: nothing is drawn).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		private Texture2D m_Texture;

		private Rect m_Rect;

		private Sprite()
		{
		}

		public Texture2D texture
		{
			get
			{
				return m_Texture;
			}
		}

		public Rect rect
		{
			get
			{
				return m_Rect;
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f, 0u, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			return sprite;
		}
	}
}
