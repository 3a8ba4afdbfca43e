// Stand-in for Unity's GUILayoutOption: one sizing option for immediate-mode GUI layout.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Type
		{
			fixedWidth,
			fixedHeight
		}

		internal Type type;

		internal object value;

		internal GUILayoutOption(Type type, object value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
