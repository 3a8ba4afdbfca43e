// Stand-in for Unity's AndroidActivityIndicatorStyle.
namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}
}
