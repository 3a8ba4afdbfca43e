// Stand-in for Unity's Rendering.StencilOp.
namespace UnityEngine.Rendering
{
	public enum StencilOp
	{
		Keep,
		Zero,
		Replace,
		IncrementSaturate,
		DecrementSaturate,
		Invert,
		IncrementWrap,
		DecrementWrap
	}
}
