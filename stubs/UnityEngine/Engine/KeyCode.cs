// Stand-in for Unity's KeyCode: the keys the files name, with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		T = 116,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}
}
