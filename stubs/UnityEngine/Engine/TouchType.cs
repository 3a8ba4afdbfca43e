// Stand-in for Unity's TouchType.
namespace UnityEngine
{
	public enum TouchType
	{
		Direct,
		Indirect,
		Stylus
	}
}
