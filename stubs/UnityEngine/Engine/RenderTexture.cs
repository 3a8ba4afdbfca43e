// Stand-in for Unity's RenderTexture: a size and format that nothing renders into.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		private RenderTextureFormat m_Format;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height)
		{
			m_Format = format;
		}

		/// <summary>
		/// Ignored here, unlike Unity, where setting it changes the current render target.
		/// </summary>
		public static RenderTexture active { set { } }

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
			return true;
		}

		public void Release()
		{
		}
	}
}
