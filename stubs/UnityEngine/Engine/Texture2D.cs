// Stand-in for Unity's Texture2D: keeps the pixels set on it.
namespace UnityEngine
{
	/// <summary>
	/// SetPixels here keeps a copy of a color array of any length, while Unity needs at least width
	/// times height colors.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		private static Texture2D s_BlackTexture;

		private static Texture2D s_WhiteTexture;

		private Color[] m_Pixels;

		public Texture2D(int width, int height) : base(width, height)
		{
			m_Pixels = new Color[width * height];
		}

		public static Texture2D blackTexture
		{
			get
			{
				if (s_BlackTexture == null)
				{
					s_BlackTexture = Filled(Color.black);
				}
				return s_BlackTexture;
			}
		}

		public static Texture2D whiteTexture
		{
			get
			{
				if (s_WhiteTexture == null)
				{
					s_WhiteTexture = Filled(Color.white);
				}
				return s_WhiteTexture;
			}
		}

		public void SetPixels(Color[] colors)
		{
			m_Pixels = (Color[])colors.Clone();
		}

		// Nothing to upload on the stand-in.
		public void Apply()
		{
		}

		private static Texture2D Filled(Color color)
		{
			Texture2D texture = new Texture2D(4, 4);
			for (int i = 0; i < texture.m_Pixels.Length; i++)
			{
				texture.m_Pixels[i] = color;
			}
			return texture;
		}
	}
}
