// Stand-in for Unity's AnimationClip: holds the curves set on it; its length is the last key time of those curves, or the
// length a prefab gives it ("m_Length"), and the events a prefab gives it ("m_Events"); a clip that a prefab marks as
// looping ("m_Loop": true, as a clip's loop setting does) plays on from its start when it comes to its end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		private List<AnimationCurve> m_Curves = new List<AnimationCurve>();

		private float m_Length;

		internal AnimationEvent[] m_Events;

		internal bool m_Loop;

		public bool legacy;

		public float length
		{
			get
			{
				float result = m_Length;
				for (int i = 0; i < m_Curves.Count; i++)
				{
					Keyframe[] keys = m_Curves[i].keys;
					for (int j = 0; j < keys.Length; j++)
					{
						result = Mathf.Max(result, keys[j].time);
					}
				}
				return result;
			}
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (curve != null)
			{
				m_Curves.Add(curve);
			}
		}
	}
}
