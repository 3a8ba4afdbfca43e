// Stand-in for Unity's Font: a named font asset with no glyphs.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font()
		{
		}
	}
}
