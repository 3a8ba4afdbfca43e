// Stand-in for Unity's Rigidbody2D: no simulation runs; forces change nothing.
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public void AddForce(Vector2 force)
		{
		}
	}
}
