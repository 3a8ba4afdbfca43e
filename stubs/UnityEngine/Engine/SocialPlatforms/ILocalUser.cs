// Stand-in for Unity's SocialPlatforms.ILocalUser.
using System;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's version also has friends and LoadFriends.
	/// </summary>
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }

		bool underage { get; }

		void Authenticate(Action<bool> callback);
	}
}
