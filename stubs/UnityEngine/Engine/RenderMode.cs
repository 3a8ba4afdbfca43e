// Stand-in for Unity's RenderMode (of a Canvas).
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}
}
