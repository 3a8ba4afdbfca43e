// Stand-in for Unity's Light: lights nothing; holds its intensity.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}
}
