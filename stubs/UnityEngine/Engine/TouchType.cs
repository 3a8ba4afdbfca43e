// Stand-in for Unity's TouchType.
namespace UnityEngine
{
	public enum TouchType
	{
		Direct = 0,
		Indirect = 1
	}
}
