// Stand-in for Unity's Graphics: nothing is drawn; the active render target is kept.
namespace UnityEngine
{
	public sealed class Graphics
	{
		private Graphics()
		{
		}

		public static void Blit(Texture source, RenderTexture dest)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
		}

		public static void Blit(Texture source, Material mat)
		{
		}

		public static void SetRenderTarget(RenderTexture rt)
		{
			RenderTexture.active = rt;
		}

		public static void SetRenderTarget(RenderBuffer colorBuffer, RenderBuffer depthBuffer)
		{
		}
	}
}
