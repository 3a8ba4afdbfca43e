// Stand-in for the AdTapsy ad SDK: no ad network; an ad is always ready, shows nothing, and a rewarded video always completes (reward, then close).
using System;

public static class AdTapsy
{
    public static Action<int> OnAdShown;

    public static Action<int> OnAdFailedToShow;

    public static Action<int> OnAdClosed;

    /// <summary>
    /// (zone id, reward amount) when a rewarded video was watched to its end.
    /// </summary>
    public static Action<int, int> OnRewardEarned;

    public const int InterstitialZone = 0;

    public const int RewardedVideoZone = 1;

    public static void StartSession(string appId)
    {
    }

    public static bool IsInterstitialReadyToShow()
    {
        return true;
    }

    public static bool IsRewardedVideoReadyToShow()
    {
        return true;
    }

    public static void ShowInterstitial()
    {
        if (OnAdShown != null) OnAdShown(InterstitialZone);
        if (OnAdClosed != null) OnAdClosed(InterstitialZone);
    }

    public static void ShowRewardedVideo()
    {
        if (OnAdShown != null) OnAdShown(RewardedVideoZone);
        if (OnRewardEarned != null) OnRewardEarned(RewardedVideoZone, 1);
        if (OnAdClosed != null) OnAdClosed(RewardedVideoZone);
    }
}
