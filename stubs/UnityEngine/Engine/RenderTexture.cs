// Stand-in for Unity's RenderTexture: a size and format that nothing renders into.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		private bool m_Created;

		private int m_Depth;

		private RenderTextureFormat m_Format;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height)
		{
			m_Depth = depth;
			m_Format = format;
		}

		public static RenderTexture active { get; set; }

		public RenderBuffer colorBuffer
		{
			get
			{
				return new RenderBuffer(this, false);
			}
		}

		public RenderBuffer depthBuffer
		{
			get
			{
				return new RenderBuffer(this, true);
			}
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null)
			{
				temp.Release();
			}
		}

		public bool Create()
		{
			m_Created = true;
			return true;
		}

		public void Release()
		{
			m_Created = false;
		}
	}
}
