// Stand-in for Unity's TouchPhase.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Ended = 3,
		Canceled = 4
	}
}
