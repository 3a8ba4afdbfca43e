// Stand-in for Unity's MeshFilter: a component that holds no mesh data here.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
	}
}
