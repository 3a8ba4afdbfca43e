// Stand-in for Unity's GUILayout: the layout options the files build.
namespace UnityEngine
{
	public class GUILayout
	{
		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(GUILayoutOption.Type.fixedWidth, width);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption(GUILayoutOption.Type.fixedHeight, height);
		}
	}
}
