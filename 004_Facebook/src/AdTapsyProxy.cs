/*
 * Static entry point for AdTapsy's rewarded videos and interstitials (TinyAds). At load, if the
 * settings allow it, the SDK session starts with the platform's app id; until then no ad is
 * ready. Each Show call replaces the single shared set of callbacks, so only the most recent
 * caller hears the result. The SDK may call back off the main thread: callers marshal the
 * callbacks themselves (TinyAds goes through WebSocketProxy.AsyncToSyncInvoke).
 */
using System;
using UnityEngine;

public static class AdTapsyProxy
{
    static bool isInitialized;

    static Action<int> OnRewarded;
    static Action OnFinished;
    static Action OnFailed;
    static bool rewardEarned;

    #region Plugin Standards

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitializePlugin()
    {
        var settings = ProtoLoader<AdTapsyProxySettings>.Instance;
        if (!settings.Allowed)
            return;

        AdTapsy.OnRewardEarned += OnRewardEarned;
        AdTapsy.OnAdClosed += OnAdClosed;
        AdTapsy.OnAdFailedToShow += OnAdFailedToShow;
        AdTapsy.StartSession(Application.platform == RuntimePlatform.IPhonePlayer ? settings.iOSAppId : settings.AndroidAppId);
        isInitialized = true;
    }

    #endregion

    public static bool IsRewardedVideoReadyToShow
    {
        get { return isInitialized && AdTapsy.IsRewardedVideoReadyToShow(); }
    }

    public static bool IsInterstitialReadyToShow
    {
        get { return isInitialized && AdTapsy.IsInterstitialReadyToShow(); }
    }

    /// <summary>
    /// onReward gets the reward amount when the video was watched to its end, onFinish follows
    /// when that video closes; onFail when the video could not be shown or was closed early.
    /// </summary>
    public static void ShowRewardedVideo(Action<int> onReward, Action onFinish, Action onFail)
    {
        SetCallbacks(onReward, onFinish, onFail);
        if (IsRewardedVideoReadyToShow)
            AdTapsy.ShowRewardedVideo();
        else
            Fail();
    }

    /// <summary>
    /// onFinish when the interstitial closes, onFail when it could not be shown.
    /// </summary>
    public static void ShowInterstitial(Action onFinish, Action onFail)
    {
        SetCallbacks(null, onFinish, onFail);
        if (IsInterstitialReadyToShow)
            AdTapsy.ShowInterstitial();
        else
            Fail();
    }

    static void SetCallbacks(Action<int> onReward, Action onFinish, Action onFail)
    {
        OnRewarded = onReward;
        OnFinished = onFinish;
        OnFailed = onFail;
        rewardEarned = false;
    }

    #region SDK callbacks

    static void OnRewardEarned(int zone, int amount)
    {
        rewardEarned = true;
        if (OnRewarded != null)
            OnRewarded(amount);
    }

    static void OnAdClosed(int zone)
    {
        if (zone == AdTapsy.RewardedVideoZone && !rewardEarned)
        {
            Fail();
            return;
        }
        if (OnFinished != null)
            OnFinished();
    }

    static void OnAdFailedToShow(int zone)
    {
        Fail();
    }

    static void Fail()
    {
        if (OnFailed != null)
            OnFailed();
    }

    #endregion
}
