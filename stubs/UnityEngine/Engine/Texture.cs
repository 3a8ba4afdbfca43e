// Stand-in for Unity's Texture: a size and a filter mode; no pixels reach a GPU.
namespace UnityEngine
{
	public class Texture : Object
	{
		private int m_Width;

		private int m_Height;

		public FilterMode filterMode = FilterMode.Bilinear;

		protected Texture(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public virtual int width
		{
			get
			{
				return m_Width;
			}
		}

		public virtual int height
		{
			get
			{
				return m_Height;
			}
		}
	}
}
