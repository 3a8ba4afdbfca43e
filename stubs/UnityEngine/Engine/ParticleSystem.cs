// Stand-in for Unity's ParticleSystem: no particles are drawn; Play keeps it playing for its duration (UnityEngine.Time), or until Stop when it loops.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			private ParticleSystem m_ParticleSystem;

			internal EmissionModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public bool enabled
			{
				get
				{
					return m_ParticleSystem.m_EmissionEnabled;
				}
				set
				{
					m_ParticleSystem.m_EmissionEnabled = value;
				}
			}
		}

		private bool m_EmissionEnabled = true;

		private bool m_Playing;

		private float m_StartTime;

		public float duration = 5f;

		public bool loop = true;

		public int maxParticles = 1000;

		public EmissionModule emission
		{
			get
			{
				return new EmissionModule(this);
			}
		}

		public bool isPlaying
		{
			get
			{
				return m_Playing && (loop || Time.time - m_StartTime < duration);
			}
		}

		public void Play()
		{
			if (!isPlaying)
			{
				m_StartTime = Time.time;
			}
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void Emit(int count)
		{
		}
	}
}
