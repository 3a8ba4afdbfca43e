// Stand-in for Unity's Collision2D: what OnCollisionEnter2D receives (no physics sends it here).
namespace UnityEngine
{
	public class Collision2D
	{
		public Vector2 relativeVelocity;
	}
}
