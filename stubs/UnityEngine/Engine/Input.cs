// Stand-in for Unity's Input: answers, in each frame, the touches, keys and mouse buttons that Device was given for it.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, which reads the hardware, these answers come only from Device's collections,
	/// and this class never changes them.
	/// </summary>
	public sealed class Input
	{
		private Input()
		{
		}

		public static bool anyKey
		{
			get
			{
				return Device.s_Held.Count > 0;
			}
		}

		public static bool anyKeyDown
		{
			get
			{
				return Device.s_Down.Count > 0;
			}
		}

		public static Vector3 mousePosition
		{
			get
			{
				return Device.s_MousePosition;
			}
		}

		public static int touchCount
		{
			get
			{
				return Device.s_Touches.Count;
			}
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= Device.s_Touches.Count) throw new ArgumentException("Index out of bounds.");
			return Device.s_Touches[index];
		}

		public static bool GetKey(KeyCode key)
		{
			return Device.s_Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Device.s_Down.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return Device.s_Up.Contains(KeyCode.Mouse0 + button);
		}
	}
}
