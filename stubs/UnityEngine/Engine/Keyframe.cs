// Stand-in for Unity's Keyframe: one key of an AnimationCurve.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;

		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}
}
