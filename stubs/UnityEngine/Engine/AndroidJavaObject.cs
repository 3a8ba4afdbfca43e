// Stand-in for Unity's AndroidJavaObject: there is no Java runtime, so calls reach nothing.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void CallStatic(string methodName, params object[] args)
		{
		}

		public void Dispose()
		{
		}
	}
}
