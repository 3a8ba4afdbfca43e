// Stand-in for Unity's Collider: holds its flags and reports its bounds from its transform; Physics answers queries and sends trigger messages from Sphere and Box colliders.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		public bool isTrigger;

		public virtual Bounds bounds
		{
			get
			{
				return new Bounds(transform.position, Vector3.zero);
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			return bounds.ClosestPoint(position);
		}

		internal Vector3 WorldCenter(Vector3 center)
		{
			return transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale);
		}
	}
}
