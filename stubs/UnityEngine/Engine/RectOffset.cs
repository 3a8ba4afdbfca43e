// Stand-in for Unity's RectOffset: padding on four sides.
using System;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left;




		public RectOffset()
		{
		}
	}
}
