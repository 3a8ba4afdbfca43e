// Stand-in for Unity's BoxCollider (bounds ignore rotation).
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;

		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				// The offset turns with rotation, but unlike in Unity the box's extent never grows
				// with it.
				return new Bounds(WorldCenter(center), new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)));
			}
		}
	}
}
