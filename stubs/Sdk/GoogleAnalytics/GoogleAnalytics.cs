// Stand-in for the Google Analytics plugin: every hit is accepted and dropped; nothing is sent.
public static class GoogleAnalytics
{
    public static void LogScreen(string screen)
    {
    }

    public static void LogEvent(string category, string action, string label, string value)
    {
    }

    public static void LogButtonPressed(string action, string label, string value)
    {
    }
}
