// Stand-in for Unity's Screen: a fixed 1366 x 768 screen at 160 dpi.
namespace UnityEngine
{
	public sealed class Screen
	{
		private Screen()
		{
		}

		public static int width
		{
			get
			{
				return 1366;
			}
		}

		public static int height
		{
			get
			{
				return 768;
			}
		}

		public static float dpi
		{
			get
			{
				return 160f;
			}
		}
	}
}
