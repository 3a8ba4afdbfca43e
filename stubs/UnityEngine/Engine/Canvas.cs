// Stand-in for Unity's Canvas: draws nothing; holds its render settings.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;

		public Camera worldCamera;

		public float scaleFactor = 1f;

		public int sortingOrder;
	}
}
