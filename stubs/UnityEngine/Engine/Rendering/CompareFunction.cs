// Stand-in for Unity's Rendering.CompareFunction.
namespace UnityEngine.Rendering
{
	public enum CompareFunction
	{
		NotEqual = 6
	}
}
