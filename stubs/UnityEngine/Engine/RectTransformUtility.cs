// Stand-in for Unity's RectTransformUtility: the screen-point helper the files call.
namespace UnityEngine
{
	public sealed class RectTransformUtility
	{
		private RectTransformUtility()
		{
		}

		// With no camera (an overlay canvas) world and screen coordinates are the same.
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
			{
				return new Vector2(worldPoint.x, worldPoint.y);
			}
			return cam.WorldToScreenPoint(worldPoint);
		}
	}
}
