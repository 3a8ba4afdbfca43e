// Stand-in for Unity's SpriteRenderer: holds its sprite and color.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Color color = Color.white;
	}
}
