// Stand-in for Unity's RenderTextureFormat.
namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		Default = 7
	}
}
