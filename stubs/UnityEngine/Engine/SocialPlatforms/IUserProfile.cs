// Stand-in for Unity's SocialPlatforms.IUserProfile.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }

		string id { get; }
	}
}
