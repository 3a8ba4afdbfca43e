/*
 * Collects the pieces an Android build step inserts for AdMob: permissions, a project property,
 * manifest lines between marker comments, string resource keys, and Java method bodies each paired
 * with its method name. The Java bodies read the same resource keys that the StringsEntry
 * constants name.
 */
using RalroRo.Settings.Platform;
using RalroRo.Attributes;

/// <summary>
/// The string constants here are Java code and Android manifest text for the Android build. The C#
/// GetAdMobId and GetAdMobActive return an empty string and false.
/// </summary>
[PostProcessClass(MemberName = "AdMob", Type = typeof(PlatformSettings), InstanceName = "Instance")]
public static class AdMobAndroidClient
{
    /// <summary>
    /// Lists the same two names as GetAdMobIdMethodName and GetAdMobActiveMethodName, so a new Java
    /// method needs an entry here plus a matching name and implementation pair.
    /// </summary>
    public static string[] Functions = new string[]
	{
		"GetAdMobId",
		"GetAdMobActive"
	};

    public static string[] Permissions = new string[]
    {
        "android.permission.INTERNET",
        "android.permission.ACCESS_NETWORK_STATE"
    };

    public static string[] ProjectProperties = new string[]
    {
        "google-play-services_lib"        
    };

    #region Directory to place Java file
    public const string InterfaceFile = "AdMobAdInterface.java";
    #endregion

    #region Manifest additions
    /// <summary>
    /// Marker lines are XML comments, so they stay valid manifest text around the AdMob entries.
    /// </summary>
    public const string StartString = "    <!-- AdMob Start -->";
    public const string EndString = "    <!-- AdMob End -->";
    public const string ManifestEntryBeforeApplication = "    <meta-data android:name=\"com.google.android.gms.version\" android:value=\"@integer/google_play_services_version\" />\n    <activity android:name=\"com.google.android.gms.ads.AdActivity\" android:configChanges=\"keyboard|keyboardHidden|orientation|screenLayout|uiMode|screenSize|smallestScreenSize\" />";
    #endregion

    #region Strings Entries
    public const string StringsEntryAdMobId = "admobId";
    public const string StringsEntryAdMobActive = "admobActive";
    #endregion

    public static string GetAdMobId()
    {
        return string.Empty;
    }
    public const string GetAdMobIdMethodName = "GetAdMobId";
    public const string GetAdMobIdMethodImplementation = "\n\tpublic String GetAdMobId() {\n        return getText(R.string.admobId).toString();\n    }";

    public static bool GetAdMobActive()
    {
        return false;
    }
    public const string GetAdMobActiveMethodName = "GetAdMobActive";
    /// <summary>
    /// Boolean.parseBoolean on the Java side gives true only for the text true in any case; any
    /// other resource text reads as false.
    /// </summary>
    public const string GetAdMobActiveMethodImplementation = "\n\tpublic boolean GetAdMobActive() {\n        return Boolean.parseBoolean(getText(R.string.admobActive).toString());\n    }";


    #region onCreate
    public const string onCreateMethodName = "com.RalroRo.AdMobAdInterface.Create";
    /// <summary>
    /// Passes the activity and the close_x drawable resource to the Java interface's Create.
    /// </summary>
    public const string onCreateMethodImplementation = @"		com.RalroRo.AdMobAdInterface.Create(this, R.drawable.close_x);";
    #endregion
    #region onStop
    public const string onStopMethodName = "com.RalroRo.AdMobAdInterface.Stop";
    public const string onStopMethodImplementation = @"		com.RalroRo.AdMobAdInterface.Stop();";
    #endregion
    #region onDestroy
    public const string onDestroyMethodName = "com.RalroRo.AdMobAdInterface.Destroy";
    public const string onDestroyMethodImplementation = @"		com.RalroRo.AdMobAdInterface.Destroy();";
    #endregion

}
