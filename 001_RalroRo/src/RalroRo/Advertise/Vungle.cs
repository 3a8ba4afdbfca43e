/*
 * Static facade for rewarded video ads that forwards each call to one VungleAndroidClient created
 * at type initialization and held in a readonly field; Functions gathers the matching Java method
 * names as strings.
 */
using UnityEngine;

namespace RalroRo.Advertise
{
    public class Vungle
    {
        public const string CheckVungleMethodName = "CheckVungle";
        public const string CheckVungleRewardMethodName = "CheckVungleReward";
        public const string ShowVungleMethodName = "ShowVungle";
        public static string[] Functions = new[]{ CheckVungleMethodName, CheckVungleRewardMethodName, ShowVungleMethodName };

        private static readonly IVungleFactory factory = new VungleAndroidClient();

        public static void Show()
        {
            factory.Show();
        }

        public static bool IsAvailable()
        {
            return factory.IsAvailable();
        }

        public static bool CheckReward()
        {
            return factory.CheckReward();
        }
    }
}
