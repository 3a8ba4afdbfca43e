using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RalroRo.Helpers;
using RalroRo.Extensions;
using ActionManagment;
using RalroRo;
using System.IO;
using RalroRo.Settings.Platform;
using RalroRo.Advertise;
using RalroRo.Attributes;

/// <summary>
/// Tween description handed to ActionTweenRunner; it carries only settings and callbacks, the
/// runner owns the timing.
/// </summary>
public struct ActionTween : ITweenValue
{
    private float m_Duration;

    private bool m_IgnoreTimeScale;

    private Action<float> action;

    private bool m_late;

    public float duration
    {
        get { return m_Duration; }
        set { m_Duration = value; }
    }

    public bool ignoreTimeScale
    {
        get { return m_IgnoreTimeScale; }
        set { m_IgnoreTimeScale = value; }
    }

    public bool late
    {
        get { return m_late; }
        set { m_late = value; }
    }

    private Action finishAction;

    /// <summary>
    /// Called every frame by the runner with the current progress in 0..1.
    /// </summary>
    public void TweenValue(float floatPercentage)
    {
        if (!ValidTarget())
            return;

        if (action != null)
        {
            action(floatPercentage);
        }
    }

    /// <summary>
    /// Always true, so StartTween never refuses an ActionTween.
    /// </summary>
    public bool ValidTarget()
    {
        return true;
    }

    /// <summary>
    /// Runs once per tween, after the final TweenValue call of 1 or 0.
    /// </summary>
    public void Finished()
    {
        if (finishAction != null)
            finishAction();
    }

    // BASIC TWEENING
    public static void Start(RalroRoBehaviour mono, ref ActionTweenRunner tweenRunner, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        // A null runner is filled from the pool through the ref parameter, so the caller's field
        // keeps pointing at it.
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.finishAction = onfinish;

        // Init must come before StartTween because it sets the start percentage that StartTween
        // reads.
        tweenRunner.Init(mono);
        tweenRunner.StartTween(tween);
    }

    // CUSTOM ACTION TWEENING
    public static void Start(MonoBehaviour mono, ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true, bool continuous = false)
    {
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();
        tweenRunner.continuous |= continuous;

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        tweenRunner.Init(mono);
        tweenRunner.StartTween(tween);
    }

    public static void Start(ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        // No coroutine container is set here, so StartTweenCoroutine must not follow on this
        // runner.
        tweenRunner.Init();
        tweenRunner.StartTween(tween);
    }

    // TWEEN COROUTINE
    public static Coroutine StartCoroutine(MonoBehaviour mono, ref ActionTweenRunner tweenRunner, Action<float> action, float duration = 1f, Action onfinish = null, bool unscaled = true)
    {
        // The returned coroutine finishes once the tween's update job stops running.
        if (tweenRunner == null)
            tweenRunner = ActionTweenRunner.Get();

        var tween = new ActionTween();
        tween.duration = duration;
        tween.ignoreTimeScale = unscaled;
        tween.action = action;
        tween.finishAction = onfinish;

        tweenRunner.Init(mono);
        return tweenRunner.StartTweenCoroutine(tween);
    }

    /// <summary>
    /// Each call takes a fresh pooled runner that nobody else holds, so it cannot be stopped from
    /// outside.
    /// </summary>
    public static void Start(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        Start(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    /// <summary>
    /// Skippable tweens jump to their end on a mouse click or any key press.
    /// </summary>
    public static void StartSkippable(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        tweenRunner.skippable = true;
        Start(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static void Start(MonoBehaviour mono, Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        Start(mono, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static Coroutine StartCoroutine(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        return StartCoroutine(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }

    public static Coroutine StartCoroutineSkippable(Action<float> action, float duration = 1f, Action onFinish = null, bool unscaled = true)
    {
        ActionTweenRunner tweenRunner = ActionTweenRunner.Get();
        tweenRunner.skippable = true;
        return StartCoroutine(CoroutineHandler.Instance, ref tweenRunner, action, duration, onFinish, unscaled);
    }
}


/// <summary>
/// Drives one ITweenValue per frame through ActionManager update jobs. Pooled runners go back to
/// the pool as soon as they finish or are stopped, so a caller must not keep using one afterwards.
/// </summary>
public class ActionTweenRunner
{
    protected MonoBehaviour m_CoroutineContainer;
    protected JobCancellationToken token;
    public bool fromPool = false;
    public bool continuous = false;
    public bool skippable = false;

    /// <summary>
    /// Everything taken from the pool is flagged fromPool, and Reset clears it when it is released.
    /// </summary>
    private static readonly ObjectPool<ActionTweenRunner> s_ActionTweenRunnerPool = new ObjectPool<ActionTweenRunner>(l => l.fromPool = true, l => l.Reset());

    public static ActionTweenRunner Get()
    {
        return s_ActionTweenRunnerPool.Get();
    }

    public static void Release(ActionTweenRunner toRelease)
    {
        s_ActionTweenRunnerPool.Release(toRelease);
    }

    public ActionTweenRunner() { }

    /// <summary>
    /// Reset does not clear tweenInfo or token; StartTween replaces both.
    /// </summary>
    private bool m_isRunning = false;
    public bool isRunning { get { return m_isRunning; } }
    public float percentage = 0;

    private float startPercentage;
    private float duration;
    private float elapsedTime;
    private ITweenValue tweenInfo;

    public void Reset()
    {
        m_CoroutineContainer = null;
        continuous = false;
        skippable = false;

        m_isRunning = false;
        percentage = 0;
        startPercentage = 0;

        duration = 0;
        elapsedTime = 0;
    }

    private static Action<ActionTweenRunner> ForwardUpdate = runner => runner.OnForwardUpdate();
    private static Action<ActionTweenRunner> RewindUpdate = runner => runner.OnRewindUpdate();

    /// <summary>
    /// Elapsed time grows by the frame delta until it reaches duration. For example, a duration of
    /// 2 and an elapsed time of 0.5 gives a percentage of 0.25. When time is up, or on a skip
    /// input, the value is forced to exactly 1 and the tween ends.
    /// </summary>
    private void OnForwardUpdate()
    {
        if (elapsedTime < duration && (!skippable || (!Input.GetMouseButtonDown(0) && !Input.anyKeyDown)))
        {
            elapsedTime += tweenInfo.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            percentage = Mathf.Clamp01(elapsedTime / duration);
            tweenInfo.TweenValue(percentage);
        }
        else
        {
            // Cancel the job before the callbacks, so a Finished handler that starts a new tween
            // on this runner cannot be cancelled by this ending.
            token.Cancel();
            percentage = 1;
            tweenInfo.TweenValue(1);
            m_isRunning = false;
            tweenInfo.Finished();
            if (fromPool && !m_isRunning)
                Release(this);
        }
    }

    /// <summary>
    /// Same as the forward update, but the percentage counts down from 1 and ends at exactly 0.
    /// </summary>
    private void OnRewindUpdate()
    {
        if (elapsedTime < duration && (!skippable || (!Input.GetMouseButtonDown(0) && !Input.anyKeyDown)))
        {
            elapsedTime += tweenInfo.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            percentage = 1.0f - Mathf.Clamp01(elapsedTime / duration);
            tweenInfo.TweenValue(percentage);
        }
        else
        {
            token.Cancel();
            percentage = 0;
            tweenInfo.TweenValue(0);
            m_isRunning = false;
            tweenInfo.Finished();
            if (fromPool && !m_isRunning)
                Release(this);
        }
    }

    /// <summary>
    /// Late update jobs pass the target as an object, so it is cast back here.
    /// </summary>
    private static Action<object> ForwardLateUpdate = runner => ((ActionTweenRunner)runner).OnForwardUpdate();
    private static Action<object> RewindLateUpdate = runner => ((ActionTweenRunner)runner).OnRewindUpdate();

    public void Init(MonoBehaviour coroutineContainer)
    {
        // Get Initial Percentage
        if (continuous)
            startPercentage = percentage;
        else
            startPercentage = 0;

        m_CoroutineContainer = coroutineContainer;
    }

    public void Init()
    {
        // Get Initial Percentage
        if (continuous)
            startPercentage = percentage;
        else
            startPercentage = 0;
    }


    /// <summary>
    /// A negative duration plays the tween in reverse for its absolute length. A duration of zero
    /// also goes down the reverse path and finishes on its first update with a value of 0.
    /// </summary>
    public void StartTween(ITweenValue info)
    {
        // A runner that is still running has its job cancelled here; it is not released to the
        // pool because it is reused at once.
        if (isRunning)
        {
            token.Cancel();
            m_isRunning = false;
        }

        if (!info.ValidTarget())
            return;

        tweenInfo = info;
        m_isRunning = true;
        duration = Mathf.Abs(info.duration);

        if (info.duration > 0)
        {
            // For example, a startPercentage of 0.4 with a duration of 5 starts the elapsed time
            // at 2.
            elapsedTime = duration * startPercentage;
            if (!tweenInfo.late)
                token = ActionManager.OnUpdate(ForwardUpdate, this);
            else
                token = ActionManager.OnLateUpdate(ForwardLateUpdate, this);
        }
        else
        {
            elapsedTime = 0;
            if (continuous)
                elapsedTime = duration * (1f - startPercentage);

            if (!tweenInfo.late)
                token = ActionManager.OnUpdate(RewindUpdate, this);
            else
                token = ActionManager.OnLateUpdate(RewindLateUpdate, this);
        }

    }


    public Coroutine StartTweenCoroutine(ActionTween info)
    {
        StartTween(info);
        return m_CoroutineContainer.StartCoroutine(Tempcoroutine());
    }

    /// <summary>
    /// Yields until the update job is cancelled or replaced.
    /// </summary>
    IEnumerator Tempcoroutine()
    {
        while (token.isRunning)
            yield return null;
    }

    public void Stop()
    {
        if (isRunning)
        {
            token.Cancel();
            m_isRunning = false;

            if (fromPool)
                Release(this);
        }
    }
}

/// <summary>
/// Banner ad entry point. Show and Hide log an error and do nothing until Init has run.
/// </summary>
[RalroRoSingleton(DontDestroyOnLoad = true)]
public class AdHandler : RalroRoSingleton<AdHandler>
{
    /// <summary>
    /// Several names share one value, so TopLeft equals Top and BottomLeft equals Bottom. The
    /// number 3 and the number 7 are unused.
    /// </summary>
    public enum LayoutEnum
    {
        Manual = -1,

        Top = 0,
        TopLeft = 0,

        Bottom = 1,
        BottomLeft = 1,

        CenterLeft = 2,

        TopRight = 4,

        BottomRight = 5,

        CenterRight = 6,

        TopCenter = 8,
        BottomCenter = 9,
        Center = 10
    }

    static bool isInitialized = false;

    // Using factory pattern for compilation on different platforms
    // Refer to http://www.oodesign.com/factory-pattern.html for more details on the factory pattern
    static readonly IAdHandlerFactory factory = new AdHandlerAndroidClient();

    public static event Action OnCloseButtonHit = delegate { };

    static Action OnVideoSucceed;
    static Action OnVideoFailed;

    public static bool IsAdFree
    {
        get
        {
            return false;
        }
    }

    

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        factory.OnAwake(cachedGameObject);
    }

    public void Init(LayoutEnum layout = LayoutEnum.BottomCenter)
    {
        // Only the first Init call takes effect; a later call with a different layout is ignored.
        if (isInitialized || IsAdFree)
            return;

        factory.Init(layout);
        isInitialized = true;
    }

    public static void Show()
    {
        if (!isInitialized)
        {
            Debug.LogError("You must initialize AdHandler before calling Show(). Use Init(Layout) first.");
            return;
        }

        if (IsAdFree)
            factory.Hide();
        else
            factory.Show();
    }

    public static void Hide()
    {
        if (!isInitialized)
        {
            Debug.LogError("You must initialize AdHandler before calling Hide(). Use Init(Layout) first.");
            return;
        }

        factory.Hide();
    }

    public void OnCloseButton(string empty)
    {
        OnCloseButtonHit();
    }
}

/// <summary>
/// Drives AdMob and Amazon banners. When both networks are active, the coordinator shows only one
/// banner at a time, and Amazon wins whenever it is ready.
/// </summary>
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
		if (AdmobActive)
			AdMob.CreateBannerView(AdmobId, "SMART_BANNER", layout == AdHandler.LayoutEnum.Top);
		if (AmazonActive)
			AmazonAd.CreateBannerView((int)layout);

		if (EnableLogging)
			Debug.Log(string.Format("Init: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));

		// Must be set after the banners are created; Show, Hide and every callback branch on it.
		NeedAdCoordinator = AdmobActive && AmazonActive;
	}

	public void Show()
	{
		if (EnableLogging)
			Debug.Log(string.Format("Show: Admob active {0}, Amazon active {1}", AdmobActive, AmazonActive));

		// Remembered, so that an ad arriving later is shown or hidden to match.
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
			// With the coordinator on, both banners are hidden whatever AdmobActive and
			// AmazonActive say.
			AdMob.HideBannerView();
			AmazonAd.HideBannerView();
		}
	}

	#region Admob
	public bool AdmobActive = false;

	private string admobId = null;

	public string AdmobId
	{
		get
		{
			// Cached after the first call, so it is looked up only once.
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
			// With the coordinator on, an AdMob ad is hidden when it arrives; only the next Show
			// can display it, and only if Amazon is not ready.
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
			// Cancel first so that repeated failures leave only one pending retry.
			CoroutineHandler.Instance.CancelInvoke("AdmobFetch");
			// Invoke finds its target by method name on the CoroutineHandler instance.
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

public class AdHandlerDummyClient : IAdHandlerFactory
{
	public void OnAwake(GameObject gameObject)
	{
		Debug.Log("AdHandlerDummyClient OnAwake");
	}

	public void Init(AdHandler.LayoutEnum layout)
	{
		Debug.Log("AdHandlerDummyClient Init");
	}

	public void Show()
	{
		Debug.Log("AdHandlerDummyClient Show");
	}

	public void Hide()
	{
		Debug.Log("AdHandlerDummyClient Hide");

	}
}

public class AdHandlerWin8Client : MonoBehaviour
{
    public void OnAwake(GameObject gameObject)
    {
        Debug.Log("AdHandlerDummyClient OnAwake");
    }

    public void Init(AdHandler.LayoutEnum layout)
    {
        Debug.Log("AdHandlerDummyClient Init");
    }

    public void Show()
    {
        Debug.Log("AdHandlerDummyClient Show");
    }

    public void Hide()
    {
        Debug.Log("AdHandlerDummyClient Hide");
    }
}

/// <summary>
/// The string constants here are Java code and Android manifest text for the Android build. The C#
/// GetAdMobId and GetAdMobActive return an empty string and false.
/// </summary>
[PostProcessClass(MemberName = "AdMob", Type = typeof(PlatformSettings), InstanceName = "Instance")]
public static class AdMobAndroidClient
{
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
    public const string GetAdMobActiveMethodImplementation = "\n\tpublic boolean GetAdMobActive() {\n        return Boolean.parseBoolean(getText(R.string.admobActive).toString());\n    }";


    #region onCreate
    public const string onCreateMethodName = "com.RalroRo.AdMobAdInterface.Create";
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

public class AdTapsyProxySettings : ProxySettingsBase<AdTapsyProxySettings>
{
    public string AndroidAppId;
    public string iOSAppId;
}

[Serializable]
public class AnalyticsEntry
{

    public long RequestTime;
    public string URL;

}

[Serializable]
public class AnalyticsHolder
{
    public List<AnalyticsEntry> Entries = new List<AnalyticsEntry>();
}

public class AndroidInputChecker : MonoBehaviour
{
    public static Action OnBackButtonPressed;

    static Action<object> OnUpdateAction =  o => { ((AndroidInputChecker)o).OnUpdate(); };

    ActionManagment.JobCancellationToken OnUpdateToken;

    /// <summary>
    /// The Android back button arrives as KeyCode.Escape.
    /// </summary>
    public void OnUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && OnBackButtonPressed != null)
            OnBackButtonPressed();
    }

    public void OnEnable()
    {
        // Cancelling a default or finished token does nothing, so re-enabling never registers the
        // update twice.
        OnUpdateToken.Cancel();
        OnUpdateToken = ActionManager.OnUpdate(OnUpdateAction, (object)this);
    }

    public void OnDisable()
    {
        OnUpdateToken.Cancel();
    }
}

public static class AndroidInputProxy
{
	/// <summary>
	/// Runs before the first scene loads, and DontDestroyOnLoad keeps one back-button listener for
	/// the whole session.
	/// </summary>
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	public static void InitializePlugin()
	{
		var gameObject = new GameObject("AndroidInputChecker");
		GameObject.DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<AndroidInputChecker>();
	}
}

public static class AnimationExtension
{
    /// <summary>
    /// Always yields at least one frame, so an animation started this frame has time to report
    /// isPlaying.
    /// </summary>
    public static IEnumerator Wait(this Animation animation)
    {
        do
        {
            yield return null;
        }
        while (animation.isPlaying);
    }

    public static IEnumerator WhilePlaying(this Animation animation, string animationName)
    {
        animation.PlayQueued(animationName);
        yield return animation.Wait();
    }

    /// <summary>
    /// Poses the object at the clip's last frame without leaving it playing. Returns false if there
    /// is no clip with that name.
    /// </summary>
    public static bool SampleEnd(this Animation animation, string animationName)
    {
        if (animation[animationName])
        {
            animation.Stop();
            animation.Play(animationName);
            animation[animationName].enabled = true;
            animation[animationName].normalizedTime = 1;
            animation.Sample();
            animation[animationName].enabled = false;
            return true;
        }
        return false;
    }
}
