// Stand-in for Unity's RenderBuffer: the color or depth part of a RenderTexture.
namespace UnityEngine
{
	public struct RenderBuffer
	{
		private RenderTexture m_Texture;

		private bool m_IsDepth;

		internal RenderBuffer(RenderTexture texture, bool isDepth)
		{
			m_Texture = texture;
			m_IsDepth = isDepth;
		}
	}
}
