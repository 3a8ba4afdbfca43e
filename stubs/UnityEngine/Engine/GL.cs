// Stand-in for Unity's GL: nothing is drawn.
namespace UnityEngine
{
	public sealed class GL
	{
		private GL()
		{
		}

		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}
	}
}
