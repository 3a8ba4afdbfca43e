// Stand-in for Unity's UIVertex: one vertex of UI geometry.
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;

		public Color32 color;

		public Vector2 uv0;
	}
}
