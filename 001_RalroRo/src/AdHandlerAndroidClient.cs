/*
 * Shows and hides AdMob and Amazon banners behind IAdHandlerFactory. Init creates a banner for
 * each active network and turns on coordination when both are active; the received and failed
 * callbacks then record which network is ready, and under coordination Show picks Amazon first,
 * then AdMob, while without it every active network is shown. canShow remembers the last Show or
 * Hide so a banner arriving later is shown or hidden to match.
 */
using UnityEngine;
using RalroRo.Advertise;

public class AdHandlerAndroidClient : IAdHandlerFactory
{
	public bool NeedAdCoordinator = false;
	private bool canShow = false;
	private GameObject go;

	public static bool EnableLogging = true;

	public void OnAwake(GameObject gameObject)
	{
		go = gameObject;

		if (EnableLogging)
			Debug.Log(string.Format("OnAwake: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));
	}

	public void Init(AdHandler.LayoutEnum layout)
	{
		// AdMob gets only a top-or-not flag from the layout; Amazon receives the enum's integer
		// value.
		if (AdmobActive)
			AdMob.CreateBannerView(AdmobId, "SMART_BANNER", layout == AdHandler.LayoutEnum.Top);
		if (AmazonActive)
			AmazonAd.CreateBannerView((int)layout);

		if (EnableLogging)
			Debug.Log(string.Format("Init: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));

		NeedAdCoordinator = AdmobActive && AmazonActive;
	}

	public void Show()
	{
		if (EnableLogging)
			Debug.Log(string.Format("Show: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));

		canShow = true;

		if (!NeedAdCoordinator)
		{
			if (AdmobActive && canShow)
			{
				if (EnableLogging)
					Debug.Log("Showing Admob coordinator off");
				AdMob.ShowBannerView();
			}
			if (AmazonActive && canShow)
			{
				if (EnableLogging)
					Debug.Log("Showing Amazon coordinator off");
				AmazonAd.ShowBannerView();
			}
		}
		else
		{
			if (AmazonReadyToShow && canShow)
			{
				if (EnableLogging)
					Debug.Log("Showing Amazon coordinator on");
				AmazonAd.ShowBannerView();
			}
			else if (AdMobReadyToShow && canShow)
			{
				if (EnableLogging)
					Debug.Log("Showing Admob coordinator on");
				AdMob.ShowBannerView();
			}
		}
	}

	public void Hide()
	{
		if (EnableLogging)
			Debug.Log(string.Format("Hide: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));

		canShow = false;
		if (!NeedAdCoordinator)
		{
			if (AdmobActive)
				AdMob.HideBannerView();
			if (AmazonActive)
				AmazonAd.HideBannerView();
		}
		else
		{
			// Under coordination both banners are hidden whatever their ready state.
			AdMob.HideBannerView();
			AmazonAd.HideBannerView();
		}
	}

	#region Admob
	/// <summary>
	/// Both flags default to false and nothing in this class sets them true, so until they are set
	/// every network call is skipped.
	/// </summary>
	public bool AdmobActive = false;

	private string admobId = null;

	public string AdmobId
	{
		get
		{
			// Fetched once and cached; a null result is fetched again on the next read.
			if (admobId == null)
				admobId = AdMobAndroidClient.GetAdMobId();

			return admobId;
		}
	}

	public bool AdMobReadyToShow = false;

	public void AdmobReceivedAd()
	{
		if (!AdmobActive)
			return;

		AdMobReadyToShow = true;

		if (!NeedAdCoordinator)
		{
			if (canShow)
				AdMob.ShowBannerView();
			else
				AdMob.HideBannerView();
		}
		else
		{
			// Under coordination a received AdMob banner stays hidden until Show picks it.
			AdMob.HideBannerView();
		}
	}

	public void AdmobFetch()
	{
		if (!AdmobActive)
			return;

		AdMob.RequestBannerAd(orientLandscape: false);
	}

	void AdmobFailedToReceiveAd(string str)
	{
		if (!AdmobActive)
			return;

		if (!NeedAdCoordinator)
		{
			// Cancelling first keeps one pending retry, so repeated failures restart the 10-second
			// wait instead of stacking.
			CoroutineHandler.Instance.CancelInvoke("AdmobFetch");
			CoroutineHandler.Instance.Invoke("AdmobFetch", 10f);
		}

		AdMobReadyToShow = false;
	}
	#endregion

	#region AmazonAd
	public bool AmazonActive = false;

	void AmazonAdOnReceivedAd()
	{
		if (!AmazonActive)
			return;

		AmazonReadyToShow = true;
		if (!NeedAdCoordinator)
		{
			if (canShow)
				AmazonAd.ShowBannerView();
			else
				AmazonAd.HideBannerView();
		}
		else
		{
			if (canShow)
				AmazonAd.ShowBannerView();
			else
				AmazonAd.HideBannerView();
		}
	}

	void AmazonAdOnFailedToReceiveAd(string s)
	{
		if (!AmazonActive)
			return;

		if (!NeedAdCoordinator)
		{
			CoroutineHandler.Instance.CancelInvoke("AdmobFetch");
			CoroutineHandler.Instance.Invoke("AmazonFetch", 5f);
		}
		else
		{
			//we attempted to initialize Amazon admanager, but it failed for some reason
			AmazonActive = false;
			// With Amazon off, coordination ends and AdMob alone serves; a retry is queued only if
			// it has no banner ready.
			NeedAdCoordinator = false;

			//we should have received a Ad from Admob at this point...
			if (!AdMobReadyToShow)
			{
				CoroutineHandler.Instance.CancelInvoke("AdmobFetch");
				CoroutineHandler.Instance.Invoke("AdmobFetch", 10f);
			}
		}

		AmazonReadyToShow = false;
	}

	public bool AmazonReadyToShow = false;
	public void AmazonFetch()
	{
		if (!AmazonActive)
			return;

		AmazonAd.RequestBannerAd();
	}
	#endregion
}
