// Stand-in for Unity's SocialPlatforms.Local: no game service is reachable, so sign-in and reports fail and the user stays signed out.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		private sealed class LocalUser : ILocalUser
		{
			public string userName
			{
				get
				{
					return string.Empty;
				}
			}

			public string id
			{
				get
				{
					return string.Empty;
				}
			}

			public bool authenticated
			{
				get
				{
					return false;
				}
			}

			public bool underage
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Always fails here, unlike Unity's Local platform, which signs the local user in and
			/// reports true.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				if (callback != null)
				{
					callback(false);
				}
			}
		}

		private LocalUser m_LocalUser = new LocalUser();

		public ILocalUser localUser
		{
			get
			{
				return m_LocalUser;
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
