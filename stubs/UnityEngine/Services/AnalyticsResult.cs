// Stand-in for Unity Analytics' AnalyticsResult.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }
}
