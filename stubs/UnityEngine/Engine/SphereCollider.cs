// Stand-in for Unity's SphereCollider.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, which gives empty bounds for a disabled collider or inactive object, these
	/// bounds ignore both.
	/// </summary>
	public sealed class SphereCollider : Collider
	{
		public Vector3 center;

		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				float factor = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				float size = 2f * radius * factor;
				return new Bounds(WorldCenter(center), new Vector3(size, size, size));
			}
		}
	}
}
