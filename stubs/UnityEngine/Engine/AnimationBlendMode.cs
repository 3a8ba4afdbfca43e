// Stand-in for Unity's AnimationBlendMode.
namespace UnityEngine
{
	public enum AnimationBlendMode
	{
		Blend,
		Additive
	}
}
