// Stand-in for Unity's AnimationCurve: a list of keys, kept in time order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public sealed class AnimationCurve
	{
		private List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve()
		{
		}

		public Keyframe[] keys
		{
			get
			{
				return m_Keys.ToArray();
			}
		}

		// Returns the new key's index, or -1 when a key already stands at that time.
		public int AddKey(float time, float value)
		{
			int index = 0;
			while (index < m_Keys.Count && m_Keys[index].time < time)
			{
				index++;
			}
			if (index < m_Keys.Count && m_Keys[index].time == time)
			{
				return -1;
			}
			m_Keys.Insert(index, new Keyframe(time, value));
			return index;
		}
	}
}
