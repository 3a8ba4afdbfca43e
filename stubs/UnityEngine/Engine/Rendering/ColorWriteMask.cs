// Stand-in for Unity's Rendering.ColorWriteMask.
using System;

namespace UnityEngine.Rendering
{
	[Flags]
	public enum ColorWriteMask
	{
		All = 15
	}
}
