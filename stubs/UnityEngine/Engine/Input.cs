// Stand-in for Unity's Input: there is no device, so no key, button or touch is ever down.
using System;

namespace UnityEngine
{
	public sealed class Input
	{
		private Input()
		{
		}

		public static bool anyKey
		{
			get
			{
				return false;
			}
		}

		public static bool anyKeyDown
		{
			get
			{
				return false;
			}
		}

		public static Vector3 mousePosition
		{
			get
			{
				return Vector3.zero;
			}
		}

		public static int touchCount
		{
			get
			{
				return 0;
			}
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}
	}
}
