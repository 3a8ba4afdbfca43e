// Stand-in for Unity's Gizmos: nothing is drawn; the color is kept.
namespace UnityEngine
{
	public sealed class Gizmos
	{
		private Gizmos()
		{
		}

		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}
}
