// Stand-in for Unity's AndroidJavaClass: a named Java class that no call reaches.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		private string m_ClassName;

		public AndroidJavaClass(string className)
		{
			m_ClassName = className;
		}
	}
}
