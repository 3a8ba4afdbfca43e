// Stand-in for Unity's SkinnedMeshRenderer: a Renderer that draws nothing.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
