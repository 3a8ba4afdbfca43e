// Stand-in for Unity's legacy Animation component: plays its clips by name; nothing is posed, but states, times and isPlaying follow UnityEngine.Time.
// A prefab gives its clips in "m_Animations" (Unity's serialized clip list): one state per clip, named as the clip; the
// clip named by "m_Animation" is its default clip, which plays when the object becomes active. Each frame the events of
// the clips that played past them are sent to the object's scripts, as Unity sends animation events.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_StateList;

		private AnimationClip[] m_Animations;

		private AnimationClip m_Animation;

		private bool m_PlayAutomatically = true;

		[System.NonSerialized]
		private bool m_Active;

		private static readonly List<Animation> s_Playing = new List<Animation>();

		private List<AnimationState> States
		{
			get
			{
				if (m_StateList == null)
				{
					m_StateList = new List<AnimationState>();
					for (int i = 0; m_Animations != null && i < m_Animations.Length; i++)
					{
						m_StateList.Add(new AnimationState(m_Animations[i], m_Animations[i].name));
					}
				}
				return m_StateList;
			}
		}

		public AnimationClip clip
		{
			get
			{
				return m_Animation;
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
				for (int i = 0; i < States.Count; i++)
				{
					if (States[i].enabled)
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
			return m_Animation != null && Play(m_Animation.name);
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
			Watch();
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
			for (int i = 0; i < States.Count; i++)
			{
				if (States[i] != state && States[i].layer == state.layer)
				{
					delay = Mathf.Max(delay, States[i].remaining);
				}
			}
			state.Start(delay);
			Watch();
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
				Watch();
			}
			state.weight = targetWeight;
		}

		// Stopping also rewinds.
		public void Stop()
		{
			for (int i = 0; i < States.Count; i++)
			{
				States[i].Halt();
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
			for (int i = 0; i < States.Count; i++)
			{
				States[i].time = 0f;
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
				States.Remove(state);
			}
			States.Add(new AnimationState(clip, newName));
		}

		public void RemoveClip(AnimationClip clip)
		{
			States.RemoveAll((AnimationState s) => s.clip == clip);
		}

		// Enumerates a snapshot, so clips may be added or removed while iterating.
		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(States).GetEnumerator();
		}

		// Plays the default clip when the object becomes active.
		internal void Sync()
		{
			bool active = m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
			if (active && !m_Active && m_PlayAutomatically && m_Animation != null)
			{
				Play(m_Animation.name);
			}
			m_Active = active;
		}

		// Sends the events of the clips that played on since the last frame to the scripts of the object.
		internal static void Tick()
		{
			foreach (Animation animation in s_Playing.ToArray())
			{
				bool playing = false;
				foreach (AnimationState state in animation.States.ToArray())
				{
					playing |= state.enabled;
					foreach (string function in state.TakeEvents())
					{
						if (animation && animation.m_GameObject.activeInHierarchy)
						{
							animation.SendEvent(function);
						}
					}
				}
				if (!playing || !animation)
				{
					s_Playing.Remove(animation);
				}
			}
		}

		internal static void Reset()
		{
			s_Playing.Clear();
		}

		private void SendEvent(string function)
		{
			bool received = false;
			foreach (Component c in m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Engine.FindMethod(mb.GetType(), function) != null)
				{
					received = true;
					Engine.Send(mb, function);
				}
			}
			if (!received)
			{
				Debug.LogError("'" + m_GameObject.name + "' AnimationEvent '" + function + "' has no receiver! Are you missing a component?");
			}
		}

		private void Watch()
		{
			if (!s_Playing.Contains(this))
			{
				s_Playing.Add(this);
			}
		}

		private AnimationState GetState(string name)
		{
			for (int i = 0; i < States.Count; i++)
			{
				if (States[i].name == name)
				{
					return States[i];
				}
			}
			return null;
		}

		private void StopLayer(AnimationState except)
		{
			for (int i = 0; i < States.Count; i++)
			{
				if (States[i] != except && States[i].layer == except.layer)
				{
					States[i].Halt();
				}
			}
		}
	}
}
