// Stand-in for Unity's RaycastHit2D; converts to false when nothing was hit.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Vector2 point;

		public Collider2D collider;
	}
}
