/*
 * Holds Java source fragments and method names for starting, stopping and logging Flurry sessions
 * in an Android activity, while its IFlurryFactory methods do nothing and report no availability
 * or reward.
 */
using UnityEngine;

public class FlurryAndroidClient : IFlurryFactory
{
    public const string AnalyticsId = "flurryAnalyticsId";
    public const string Import = "com.flurry.android.FlurryAgent";

    public const string FlurryAnalyticsStartMethodName = "FlurryAnalyticsStart";


    public const string FlurryAnalyticsStartMethodInStart = @"		FlurryAnalyticsStart();";

    /// <summary>
    /// The Java method reads the key from the string resource named like AnalyticsId, turns off
    /// location reporting, then starts the session on the activity.
    /// </summary>
    public const string FlurryAnalyticsStartMethod = @"
	public void " + FlurryAnalyticsStartMethodName + @"() {
		FlurryAgent.setReportLocation(false);
		FlurryAgent.onStartSession(this, getText(R.string.flurryAnalyticsId).toString());
	}";

    public const string FlurryAnalyticsStopMethodName = "FlurryAnalyticsStop";

    public const string FlurryAnalyticsStopMethodInStop = @"		FlurryAnalyticsStop();";

    public const string FlurryAnalyticsStopMethod = @"
	public void " + FlurryAnalyticsStopMethodName + @"() {
		FlurryAgent.onEndSession(this);
	}";

    public const string LogEventMethod = @"
	public void LogEvent(String logtext) {
		FlurryAgent.logEvent(logtext);
	}";

    /// <summary>
    /// Lists the names of the two Java methods defined by the snippets above.
    /// </summary>
    public static string[] Functions = new string[] { FlurryAnalyticsStartMethodName, FlurryAnalyticsStopMethodName };

    public void Log(string eventName)
    {
        
    }

    public void Show()
    {

    }

    public bool IsAvailable()
    {
        return false;
    }

    public bool CheckReward()
    {
        return false;
    }
}
