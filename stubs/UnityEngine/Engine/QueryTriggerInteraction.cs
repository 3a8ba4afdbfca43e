// Stand-in for Unity's QueryTriggerInteraction.
namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}
}
