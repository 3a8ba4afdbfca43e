// Stand-in for Unity's Rendering.CompareFunction.
namespace UnityEngine.Rendering
{
	public enum CompareFunction
	{
		Disabled,
		Never,
		Less,
		Equal,
		LessEqual,
		Greater,
		NotEqual,
		GreaterEqual,
		Always
	}
}
