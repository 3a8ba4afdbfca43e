// Stand-in for Google Play Games' PlayGamesPlatform: becomes Unity's social platform on Activate. Its local player
// signs in at once, with an id and name of its own (from this machine's user name); while signed in, reports are
// accepted (and go nowhere). SignOut signs the player out.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private sealed class LocalPlayer : ILocalUser
        {
            internal bool m_Authenticated;

            public string userName { get { return m_Authenticated ? Environment.UserName : string.Empty; } }
            public string id { get { return m_Authenticated ? "local-" + Environment.UserName : string.Empty; } }
            public bool authenticated { get { return m_Authenticated; } }
            public bool underage { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                m_Authenticated = true;
                if (callback != null) callback(true);
            }
        }

        private static PlayGamesPlatform s_Instance;

        private readonly LocalPlayer m_LocalUser = new LocalPlayer();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new PlayGamesPlatform();
                }
                return s_Instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return m_LocalUser; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(m_LocalUser.m_Authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(m_LocalUser.m_Authenticated);
        }

        public void SignOut()
        {
            m_LocalUser.m_Authenticated = false;
        }
    }
}
