/*
 * Static facade over event logging and rewarded ads: every call is forwarded to one
 * FlurryAndroidClient created when the class is first used, so callers never handle the client
 * directly. Functions gathers the Java method names as plain strings.
 */
using UnityEngine;

namespace RalroRo.Advertise
{
    public class Flurry
    {
        public const string LogEventFlurryMethodName = "LogEvent";
        public const string CheckFlurryMethodName = "CheckFlurry";
        public const string CheckFlurryRewardMethodName = "CheckFlurryReward";
        public const string ShowFlurryMethodName = "ShowFlurry";
        public static string[] Functions = new[]{ LogEventFlurryMethodName, CheckFlurryMethodName, CheckFlurryRewardMethodName, ShowFlurryMethodName };

        /// <summary>
        /// Static and readonly, so the client cannot be replaced at run time.
        /// </summary>
        private static readonly IFlurryFactory factory = new FlurryAndroidClient();

        public static void Show()
        {
            factory.Show();
        }

        public static void Log(string eventName)
        {
            factory.Log(eventName);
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
