// Stand-in for Unity's Physics2D: no colliders are simulated, so every query answers the empty world.
namespace UnityEngine
{
	public class Physics2D
	{
		public static bool queriesHitTriggers = true;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return default(RaycastHit2D);
		}
	}
}
