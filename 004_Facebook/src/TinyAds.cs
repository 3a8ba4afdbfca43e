/*
 * Shows rewarded, skippable and interstitial video ads through Unity Ads, with AdTapsy as the
 * rewarded fallback and the only interstitial source. A single static OnFinish callback gets true
 * for a finished reward and false otherwise; each show call overwrites it, so only the latest
 * caller is told. AdTapsy results pass through WebSocketProxy.AsyncToSyncInvoke before the
 * callback runs and is cleared.
 */
using System;
using UnityEngine;

using UnityEngine.Advertisements;


public static class TinyAds 
{
    private static Action<bool> OnFinish;
	private const string RewardedZoneName = "rewardedVideo";
	private const string SkippableZoneName = "video";

    /// <summary>
    /// If neither network is ready, nothing is shown and onFinish is never called.
    /// </summary>
    public static void ShowRewardedAds(Action<bool> onFinish)
    {
        OnFinish = onFinish;
        ShowUnityRewardedAds();
    }

    public static void ShowAdTapsyRewarded()
    {
        // The first two AdTapsy callbacks both report success and the third reports failure; each
        // clears OnFinish so it fires only once.
        AdTapsyProxy.ShowRewardedVideo((i) =>
            {
				WebSocketProxy.AsyncToSyncInvoke(() =>
					{

						if (OnFinish != null)
							OnFinish(true);
						OnFinish = null;
							
					});
                    
            }, () =>
            {
					WebSocketProxy.AsyncToSyncInvoke(() =>
					{
						if (OnFinish != null)
							OnFinish(true);
						OnFinish = null;

					});

            },
            () =>
            {
					WebSocketProxy.AsyncToSyncInvoke(() =>
					{
						if (OnFinish != null)
							OnFinish(false);
						OnFinish = null;

					});

            });
    }

    public static bool IsRewardVideoReadyToShow
    {
        get
        {
            return
                UnityEngine.Advertisements.Advertisement.IsReady(RewardedZoneName) ||
                AdTapsyProxy.IsRewardedVideoReadyToShow;
        }
    }

    public static void ShowUnityRewardedAds()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady(RewardedZoneName))
        {
            var options = new ShowOptions() { resultCallback = HandleShowResult };
            Advertisement.Show(RewardedZoneName, options);
        }
        else if (AdTapsyProxy.IsRewardedVideoReadyToShow)
        {
             ShowAdTapsyRewarded();
            
        }
    }

    /// <summary>
    /// When the skippable zone is not ready, onFinish is stored but never called.
    /// </summary>
    public static void ShowSkippableAds(Action<bool> onFinish)
    {
        OnFinish = onFinish;
		if (UnityEngine.Advertisements.Advertisement.IsReady(SkippableZoneName))
        {
            var options = new ShowOptions() { resultCallback = HandleShowResult };
			UnityEngine.Advertisements.Advertisement.Show(SkippableZoneName, options);
        }
    }

    /// <summary>
    /// Only Finished counts as success; OnFinish is not cleared here, unlike on the AdTapsy path.
    /// </summary>
    private static void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                if (OnFinish != null)
                    OnFinish(true);
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                if (OnFinish != null)
                    OnFinish(false);
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                if (OnFinish != null)
                    OnFinish(false);
                break;
        }
    }

    /// <summary>
    /// Skipped when ads are disabled, when GetAdRandom is false, or before tutorial 5 is complete;
    /// an ad count is consumed only when an AdTapsy interstitial is actually shown.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (TinyData.Instance.AdDisabled)
        {
            return;
        }

        if (TinyData.GetAdRandom)
        {
            if (!TinyData.IsTutorialCompleted(5))
                return;

            if (AdTapsyProxy.IsInterstitialReadyToShow)
            {
                TinyData.ConsumeAdCount();
                AdTapsyProxy.ShowInterstitial(null, null);
            }
        }

    }
}
