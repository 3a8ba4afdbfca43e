// Stand-in for Unity's TrailRenderer: holds its trail time.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		public float time = 5f;
	}
}
