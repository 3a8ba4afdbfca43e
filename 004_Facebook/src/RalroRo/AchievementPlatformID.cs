/*
 * Holds an achievement's identifiers for each platform service.
 */
using System;

namespace RalroRo
{
	[Serializable]
	public class AchievementPlatformID
	{
		public string IPhoneID;

		public string GoogleID;

		public string AmazonID;

		public string FacebookObjectURL;
	}
}
