// Stand-in for Unity's TouchType.
namespace UnityEngine
{
	public enum TouchType
	{
		Indirect = 1
	}
}
