// Stand-in for Unity's AndroidActivityIndicatorStyle.
namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle
	{
		Small = 2
	}
}
