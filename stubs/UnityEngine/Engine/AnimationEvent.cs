// Stand-in for Unity's AnimationEvent: the function a clip calls on its object's scripts when it plays past time.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class AnimationEvent
	{
		public float time;

		public string functionName;
	}
}
