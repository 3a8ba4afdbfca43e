// Stand-in for Unity's TextGenerationSettings: the input of a TextGenerator.
namespace UnityEngine
{
	public struct TextGenerationSettings
	{

		public Color color;

		public int fontSize;

		public bool richText;



		public bool resizeTextForBestFit;


	}
}
