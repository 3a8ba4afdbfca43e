// Stand-in for Unity's EdgeCollider2D.
namespace UnityEngine
{
	public sealed class EdgeCollider2D : Collider2D
	{
	}
}
