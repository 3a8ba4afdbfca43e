// Stand-in for Unity's KeyCode: the keys the files name, with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		T = 116
	}
}
