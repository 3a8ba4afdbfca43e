// Stand-in for Unity's DeviceType.
namespace UnityEngine
{
	public enum DeviceType
	{
		Desktop = 3
	}
}
