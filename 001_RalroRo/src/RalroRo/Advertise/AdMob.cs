/*
 * Bridges the game to the Java class on Android that shows AdMob banners
 * (com.RalroRo.AdMobAdInterface, see AdMobAndroidClient). Static methods forward calls through one
 * cached AndroidJavaClass handle, like AmazonAd.
 */
using UnityEngine;

namespace RalroRo.Advertise
{
    public static class AdMob
    {
        private const string AdMobJavaClass = "com.RalroRo.AdMobAdInterface";
        private static AndroidJavaClass adMobJava;

        private static AndroidJavaClass AdMobJava
        {
            get
            {
                if (adMobJava == null)
                {
                    adMobJava = new AndroidJavaClass(AdMobJavaClass);
                }

                return adMobJava;
            }
        }

        /// <summary>
        /// size is the banner size's name (e.g. "SMART_BANNER"); top places it at the top of the
        /// screen, else at the bottom.
        /// </summary>
        public static void CreateBannerView(string adUnitId, string size, bool top)
        {
            AdMobJava.CallStatic("CreateBannerView", new object[] { adUnitId, size, top });
        }

        public static void ShowBannerView()
        {

            AdMobJava.CallStatic("ShowBannerView");
        }

        public static void HideBannerView()
        {

            AdMobJava.CallStatic("HideBannerView");
        }

        public static void RequestBannerAd(bool orientLandscape)
        {

            AdMobJava.CallStatic("RequestBannerAd", new object[] { orientLandscape });
        }
    }
}
