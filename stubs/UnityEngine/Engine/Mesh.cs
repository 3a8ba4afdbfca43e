// Stand-in for Unity's Mesh: geometry that nothing draws, so it holds no data.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Mesh()
		{
		}
	}
}
