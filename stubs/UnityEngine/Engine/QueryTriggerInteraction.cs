// Stand-in for Unity's QueryTriggerInteraction.
namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		Collide = 2
	}
}
