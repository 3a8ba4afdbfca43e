/*
 * Static entry point for rewarded video ads. Show, IsAvailable and ReceivesCallback always forward
 * to one Android client instance, whatever the platform. RewardReceived, called on the persistent
 * singleton, raises OnRewardReceived with the reward value.
 */
using UnityEngine;
using System;
using RalroRo;
using RalroRo.DataStructures;
using RalroRo.Helpers;
using RalroRo.Attributes;

using Object = UnityEngine.Object;

namespace RalroRo.Advertise
{
    [RalroRoSingleton(DontDestroyOnLoad = true)]
    public class AdColony : RalroRoSingleton<AdColony>
    {
        /// <summary>
        /// The empty default handler lets RewardReceived raise the event without a null check.
        /// </summary>
        public static event Action<string> OnRewardReceived = (a) => { };

        public void RewardReceived(string value)
        {
            OnRewardReceived(value);
        }

        /// <summary>
        /// Lists the two Java method names declared below.
        /// </summary>
        public static string[] Functions = new string[] {
            ShowAdColonyMethodName,
            IsAdColonyAvailableMethodName
        };


        public const string ShowAdColonyMethodName = "ShowAdColony";
        public const string IsAdColonyAvailableMethodName = "IsAdColonyAvailable";
        private static readonly IAdColonyFactory factory = new AdColonyAndroidClient();
        public static void Show() {
            factory.Show();
        }

        public static bool IsAvailable() {
            return factory.IsAvailable();
        }

        public static bool ReceivesCallback() {
            return factory.ReceivesCallback();
        }

    }
}
