// Stand-in for Unity's legacy AnimationState: one clip's playback state on an Animation; its time runs on UnityEngine.Time while
// enabled, and it notes the clip's events that it passes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Serializable so that Instantiate copies an Animation's clip list with it.
	[Serializable]
	public sealed class AnimationState : TrackedReference
	{
		private AnimationClip m_Clip;

		private string m_Name;

		private bool m_Enabled;

		private float m_Time;

		private float m_Stamp;

		private float m_QueueDelay;

		private float m_Speed = 1f;

		[NonSerialized]
		private List<string> m_Events;


		public float weight = 1f;

		public int layer;

		public AnimationBlendMode blendMode;

		internal AnimationState(AnimationClip clip, string name)
		{
			m_Clip = clip;
			m_Name = name;
			m_Stamp = Time.time;
		}

		public string name
		{
			get
			{
				return m_Name;
			}
		}

		public AnimationClip clip
		{
			get
			{
				return m_Clip;
			}
		}

		public float length
		{
			get
			{
				return (m_Clip != null) ? m_Clip.length : 0f;
			}
		}

		public bool enabled
		{
			get
			{
				Advance();
				return m_Enabled;
			}
			set
			{
				Advance();
				m_Enabled = value;
				m_QueueDelay = 0f;
			}
		}

		public float speed
		{
			get
			{
				return m_Speed;
			}
			set
			{
				Advance();
				m_Speed = value;
			}
		}

		public float time
		{
			get
			{
				Advance();
				return m_Time;
			}
			set
			{
				Advance();
				m_Time = value;
			}
		}

		public float normalizedTime
		{
			set
			{
				time = value * length;
			}
		}

		// Nothing is posed, so mixing transforms change nothing.
		public void AddMixingTransform(Transform mix)
		{
		}

		public void RemoveMixingTransform(Transform mix)
		{
		}

		internal float remaining
		{
			get
			{
				Advance();
				if (!m_Enabled)
				{
					return 0f;
				}
				float rate = Mathf.Abs(m_Speed);
				return m_QueueDelay + ((rate > 0f) ? Mathf.Max(0f, length - m_Time) / rate : 0f);
			}
		}

		// Starts playback now, or after delay seconds when queued behind others.
		internal void Start(float delay)
		{
			Advance();
			if (!m_Enabled)
			{
				m_Time = 0f;
			}
			m_Enabled = true;
			m_QueueDelay = delay;
			weight = 1f;
		}

		internal void Halt()
		{
			Advance();
			m_Enabled = false;
			m_QueueDelay = 0f;
			m_Time = 0f;
		}

		// The functions of the clip's events passed since the last call.
		internal List<string> TakeEvents()
		{
			Advance();
			List<string> events = m_Events ?? new List<string>();
			m_Events = null;
			return events;
		}

		// Notes the clip's events whose time lies in (from, to].
		private void Pass(float from, float to)
		{
			AnimationEvent[] events = (m_Clip != null) ? m_Clip.m_Events : null;
			for (int i = 0; events != null && i < events.Length; i++)
			{
				if (events[i].time > from && events[i].time <= to)
				{
					if (m_Events == null)
					{
						m_Events = new List<string>();
					}
					m_Events.Add(events[i].functionName);
				}
			}
		}

		// Brings time up to UnityEngine.Time; a clip that has run to its end loops, or else stops and rewinds.
		private void Advance()
		{
			float now = Time.time;
			float elapsed = now - m_Stamp;
			m_Stamp = now;
			if (!m_Enabled || elapsed <= 0f)
			{
				return;
			}
			if (m_QueueDelay > 0f)
			{
				float used = Mathf.Min(m_QueueDelay, elapsed);
				m_QueueDelay -= used;
				elapsed -= used;
			}
			float from = m_Time;
			m_Time += elapsed * m_Speed;
			Pass(from, Mathf.Min(m_Time, length));
			while (m_Clip != null && m_Clip.m_Loop && m_Speed > 0f && length > 0f && m_Time >= length)
			{
				m_Time -= length;
				Pass(0f, Mathf.Min(m_Time, length));
			}
			if ((m_Speed >= 0f && m_Time >= length) || (m_Speed < 0f && m_Time <= 0f))
			{
				m_Enabled = false;
				m_Time = 0f;
			}
		}
	}
}
