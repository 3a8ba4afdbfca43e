// Stand-in for Unity's Handheld: there is no activity indicator to show.
namespace UnityEngine
{
	public class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}
}
