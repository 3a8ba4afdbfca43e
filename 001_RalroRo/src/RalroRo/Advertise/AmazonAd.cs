/*
 * Bridges the game to a Java class on Android that shows banner ads. Static methods forward calls
 * through one cached AndroidJavaClass handle. A scene instance registers its GameObject name with
 * that class in Awake, then receives ad lifecycle notifications as methods taking one string and
 * turns each into a static C# event. The string constants hold Android manifest and Java source
 * fragments and the names of related Java methods.
 */
using System;
using UnityEngine;

namespace RalroRo.Advertise
{
    public class AmazonAd : MonoBehaviour
    {
        /// <summary>
        /// Each event starts with an empty delegate, so the callbacks below can invoke it without a
        /// null check even when nobody has subscribed.
        /// </summary>
        public static event Action ReceivedAd = delegate{};
        public static event Action<string> FailedToReceiveAd = delegate{ };
        public static event Action ExpandedOverlay = delegate{};
        public static event Action CollapsedOverlay = delegate{};
        public static event Action DismissedOverlay = delegate{};
        
        /// <summary>
        /// Controls only the Debug.Log calls in this class; the Java calls happen either way.
        /// </summary>
        public static bool EnableLogging;
        
        public const string AmazonAppId = "AmazonAppId";
        public const string AmazonAdActive = "AmazonAdActive";
        /// <summary>
        /// Literal text for the Android manifest and Java activity source; these two XML comment
        /// lines mark the start and end of a block.
        /// </summary>
        public const string StartString = "    <!-- Amazon Start -->";
        public const string EndString = "    <!-- Amazon End -->";
        public const string ManifestString = "    <activity android:name=\"com.amazon.device.ads.AdActivity\" android:configChanges=\"keyboardHidden|orientation|screenSize\"/>";
        public const string CreateMethodName = "com.RalroRo.AmazonAdInterface.Create";
        public const string CreateMethodInCreate = "\t\tcom.RalroRo.AmazonAdInterface.Create(this, getText(R.string.AmazonAppId).toString(), R.drawable.close_x);";
        public const string StopMethodName = "com.RalroRo.AmazonAdInterface.Stop";
        public const string StopMethodInStop = "\t\tcom.RalroRo.AmazonAdInterface.Stop();";
        public const string DestroyMethodName = "com.RalroRo.AmazonAdInterface.Destroy";
        public const string DestroyMethodInDestroy = "\t\tcom.RalroRo.AmazonAdInterface.Destroy();";
        public const string GetAmazonAdActiveMethodName = "GetAmazonAdActive";
        public const string GetAmazonAdActiveMethod = "\n\tpublic boolean GetAmazonAdActive() {\n        return Boolean.parseBoolean(getText(R.string.AmazonAdActive).toString());\n    }";
        public const float RepeatTime = 5f;
        public static string[] Permissions = new[] { "android.permission.INTERNET", "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_NETWORK_STATE", "android.permission.ACCESS_WIFI_STATE" };
        public static string[] Functions = new[] { GetAmazonAdActiveMethodName };
        private const string AmazonJavaClass = "com.RalroRo.AmazonAdInterface";
        private static AndroidJavaClass amazonJava;

        /// <summary>
        /// Loads the Java class on first use and caches it in a static field, so every static
        /// method and every instance shares one handle.
        /// </summary>
        private static AndroidJavaClass Amazon
        {
            get
            {
                if (amazonJava == null)
                {
                    amazonJava = new AndroidJavaClass(AmazonJavaClass);

                    if (amazonJava == null)
                        throw new MissingReferenceException($"Amazon failed to load {AmazonJavaClass} class");
                }

                return amazonJava;
            }
        }

        /// <summary>
        /// Registers this object's name as the callback receiver, then keeps the object across
        /// scene loads so it is still there to receive callbacks; the name is read only here, so
        /// renaming the object later leaves the registered name stale.
        /// </summary>
        private void Awake()
        {
            SetCallbackHandlerName(gameObject.name);

            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Returns false on the C# side and makes no call into Java.
        /// </summary>
        public static bool GetAmazonAdActive()
        {
            return false;
        }

        /// <summary>
        /// The position is boxed into an object array and passed unchanged as the single argument
        /// of the Java static method; 9 is only the default here.
        /// </summary>
        public static void CreateBannerView(int layoutPosition = 9)
        {
            Amazon.CallStatic("CreateBannerView", new object[] { layoutPosition });
        }

        public static void SetCallbackHandlerName(string callbackHandlerName)
        {
            Amazon.CallStatic("SetCallbackHandlerName", new object[] { callbackHandlerName });
        }

        public static void HideBannerView()
        {
            if(EnableLogging)
                Debug.Log("Amazon HideBannerView");
            
            Amazon.CallStatic("HideBannerView");
        }

        public static void ShowBannerView()
        {
            if(EnableLogging)
                Debug.Log("Amazon ShowBannerView");
            
            Amazon.CallStatic("ShowBannerView");
        }

        public static void RequestBannerAd()
        {
            if(EnableLogging)
                Debug.Log("Amazon RequestBannerAd");
            
            Amazon.CallStatic("RequestBannerAd");
        }

        //AmazonJavaAd Callbacks

        public void OnAdLoaded(string unusedMessage)
        {
            // These callbacks are public instance methods with one string parameter, the shape
            // that Unity's by-name message dispatch expects. Each logs if enabled and raises the
            // matching static event, and only OnAdFailedToLoad uses its argument.
            if(EnableLogging)
                Debug.Log("Amazon OnAdLoaded");
            
            ReceivedAd();
        }

        public void OnAdFailedToLoad(string message)
        {
            if(EnableLogging)
                Debug.Log("Amazon OnAdFailedToLoad");
            
            // Passes the failure text through to subscribers unchanged.
            FailedToReceiveAd(message);
        }

        public void OnAdExpanded(string unusedMessage)
        {
            if(EnableLogging)
                Debug.Log("Amazon OnAdExpanded");
            
            ExpandedOverlay();
        }

        public void OnAdCollapsed(string unusedMessage)
        {
            if(EnableLogging)
                Debug.Log("Amazon OnAdCollapsed");
            
            CollapsedOverlay();
        }

        public void OnAdDismissed(string unusedMessage)
        {
            if(EnableLogging)
                Debug.Log("Amazon OnAdDismissed");
            
            DismissedOverlay();
        }
    }
}
