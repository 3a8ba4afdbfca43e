// Stand-in for Unity's TextGenerationSettings: the input of a TextGenerator.
namespace UnityEngine
{
	public struct TextGenerationSettings
	{
		public Font font;

		public Color color;

		public int fontSize;

		public bool richText;

		public float scaleFactor;

		public TextAnchor textAnchor;

		public bool resizeTextForBestFit;

		public Vector2 generationExtents;

		public Vector2 pivot;
	}
}
