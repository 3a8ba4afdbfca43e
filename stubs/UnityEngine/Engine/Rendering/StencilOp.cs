// Stand-in for Unity's Rendering.StencilOp.
namespace UnityEngine.Rendering
{
	public enum StencilOp
	{
		Keep
	}
}
