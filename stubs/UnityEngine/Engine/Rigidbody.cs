// Stand-in for Unity's Rigidbody: no simulation runs, forces change nothing; a collider with one (on its object or a parent) takes part in trigger messages.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public bool isKinematic;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
		}
	}
}
