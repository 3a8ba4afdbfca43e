// Stand-in for Unity's legacy Animation component: plays its clips by name; nothing is posed, but states, times and isPlaying follow UnityEngine.Time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_States = new List<AnimationState>();

		// No prefab sets a default clip here.
		public AnimationClip clip
		{
			get
			{
				return null;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				return GetState(name);
			}
		}

		public bool isPlaying
		{
			get
			{
				for (int i = 0; i < m_States.Count; i++)
				{
					if (m_States[i].enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = GetState(name);
			return state != null && state.enabled;
		}

		public bool Play()
		{
			return false;
		}

		// Stops the other states of its layer; a state already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState state = GetState(animation);
			if (state == null)
			{
				return false;
			}
			StopLayer(state);
			state.Start(0f);
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = GetState(animation);
			if (state == null)
			{
				return null;
			}
			float delay = 0f;
			for (int i = 0; i < m_States.Count; i++)
			{
				if (m_States[i] != state && m_States[i].layer == state.layer)
				{
					delay = Mathf.Max(delay, m_States[i].remaining);
				}
			}
			state.Start(delay);
			return state;
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return PlayQueued(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			return PlayQueued(animation);
		}

		public void Blend(string animation)
		{
			Blend(animation, 1f);
		}

		// Other states are not affected.
		public void Blend(string animation, float targetWeight)
		{
			AnimationState state = GetState(animation);
			if (state == null)
			{
				return;
			}
			if (!state.enabled && targetWeight > 0f)
			{
				state.Start(0f);
			}
			state.weight = targetWeight;
		}

		// Stopping also rewinds.
		public void Stop()
		{
			for (int i = 0; i < m_States.Count; i++)
			{
				m_States[i].Halt();
			}
		}

		public void Stop(string name)
		{
			AnimationState state = GetState(name);
			if (state != null)
			{
				state.Halt();
			}
		}

		public void Rewind()
		{
			for (int i = 0; i < m_States.Count; i++)
			{
				m_States[i].time = 0f;
			}
		}

		// Nothing is posed on the stand-in.
		public void Sample()
		{
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = GetState(newName);
			if (state != null)
			{
				m_States.Remove(state);
			}
			m_States.Add(new AnimationState(clip, newName));
		}

		public void RemoveClip(AnimationClip clip)
		{
			m_States.RemoveAll((AnimationState s) => s.clip == clip);
		}

		// Enumerates a snapshot, so clips may be added or removed while iterating.
		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(m_States).GetEnumerator();
		}

		private AnimationState GetState(string name)
		{
			for (int i = 0; i < m_States.Count; i++)
			{
				if (m_States[i].name == name)
				{
					return m_States[i];
				}
			}
			return null;
		}

		private void StopLayer(AnimationState except)
		{
			for (int i = 0; i < m_States.Count; i++)
			{
				if (m_States[i] != except && m_States[i].layer == except.layer)
				{
					m_States[i].Halt();
				}
			}
		}
	}
}
