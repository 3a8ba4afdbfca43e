// Stand-in for Unity's RenderMode (of a Canvas).
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		WorldSpace = 2
	}
}
