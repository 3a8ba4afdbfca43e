using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using ActionManagment;

#if AmazonGameCircle
using AmazonGameCircle;
#else
using GooglePlayGames;
#endif

public static class GameCenterProxy
{
	#region Enums

	public const string GooglePlayDefineSymbol = "GooglePlayGames";
	public const string AmazonDefineSymbol = "AmazonGameCircle";

	#endregion

	#region Callbacks

	public static Action<bool> OnLoggedIn;

	#endregion

	#region Public Variables

	public static bool IsLoggingIn
	{
		get
		{
			return s_IsLoggingIn;
		}
	}

	public static bool s_IsLoggingIn;
	static bool IsAuthenticationSuccess;

	#endregion

	#region Standard Plugin API

	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	public static void InitializePlugin()
	{
        if (ProtoLoader<GameCenterProxySettings>.Instance.Allowed)
			StartPlugin();
	}

	static void StartPlugin()
	{
#if AmazonGameCircle
		OverrideDefaultSocialInterface();
#else
		OverrideDefaultSocialInterface();
#endif
        if (ProtoLoader<GameCenterProxySettings>.Instance.AutoSignIn)
            Login();
	}

	#endregion

	#region Authentication

	public static void Login()
	{
		s_IsLoggingIn = true;
		var timeout = 8.0f;

#if AmazonGameCircle
		timeout = 15.0f;
#elif UNITY_ANDROID
		timeout = 15.0f;
#endif

		Debug.Log("Trying to authenticate user to GameCenter.");

		var timeoutToken = ActionManager.CancelableAction(() => {
			s_IsLoggingIn = false;
			if(OnLoggedIn != null)
		      OnLoggedIn(false);
			OnLoggedIn = null;
		}, timeout, true);

		Social.localUser.Authenticate((bool success) =>
	   {
            if(Application.isEditor && ProtoLoader<GameCenterProxySettings>.Instance.MockEditorAuthenticate)
                success = true;

            IsAuthenticationSuccess = success;

            if (success)
            {
                Debug.Log("Authentication successful! Username: " + UserName +"\n" + "User ID: " + UserID + "\n" + "IsUnderage: " + Underage);
            }
            else
                Debug.Log("Authentication failed");

            s_IsLoggingIn = false;
            if(OnLoggedIn != null)
                OnLoggedIn(success);

            timeoutToken.Cancel();
            OnLoggedIn = null;
        });
	}

	static void OverrideDefaultSocialInterface()
	{
		PlayGamesPlatform.Activate();
	}


	public static bool IsAuthenticated
	{
		get
		{
            if(Application.isEditor && ProtoLoader<GameCenterProxySettings>.Instance.MockEditorAuthenticate && IsAuthenticationSuccess)
                return true;
	        return Social.localUser.authenticated;
		}
	}

    public static bool Underage
    {
        get
        {
            if (Application.isEditor)
            {
                if(ProtoLoader<GameCenterProxySettings>.Instance.MockEditorAuthenticate)
	                return ProtoLoader<GameCenterProxySettings>.Instance.EditorUnderage;
                else
	            	return false;
            }
		    return Social.localUser.underage;
        }
    }

    public static string UserName
    {
        get
        {
            if (Application.isEditor)
            {
                if(ProtoLoader<GameCenterProxySettings>.Instance.MockEditorAuthenticate)
                    return ProtoLoader<GameCenterProxySettings>.Instance.EditorUserName;
                else 
                    return string.Empty;
            }
            return Social.localUser.userName;
        }
    }

    public static string UserID
    {
        get
        {
            if (Application.isEditor)
            {
                if(ProtoLoader<GameCenterProxySettings>.Instance.MockEditorAuthenticate)
                    return ProtoLoader<GameCenterProxySettings>.Instance.EditorUserID;
                else
                    return string.Empty;
            }
            return Social.localUser.id;
        }
	}

    public static string ProviderName
    {
        get
        {
            #if AmazonGameCircle
                return "Amazon Prime";
            #else
                return "Google Play";
            #endif
        }
	}


	public static string DeviceType
	{
		get
		{
            #if AmazonGameCircle
                return "Amazon";
            #elif UNITY_ANDROID
                return "Android";
            #else
                return "iOS";
            #endif
	    }
	}
	#endregion

	#region Progress

	public static void ReportProgress(string achivementID, float progress, Action<bool> callback)
	{
		Social.ReportProgress(achivementID, progress, callback);
	}
	#endregion

	#region Log Out

	public static void SignOut()
	{
#if AmazonGameCircle
		AGSClient.SignOutGame();
#else
		PlayGamesPlatform.Instance.SignOut();
#endif
	}

	#endregion

	#region Leaderboards

	public static void ReportScore(long score, string leaderboardID)
	{
		ReportScore(score, leaderboardID, null);
	}

	public static void ReportScore(long score,  string leaderboardID, Action<bool> callback)
	{
		Social.ReportScore(score, leaderboardID, callback);
	}
	#endregion
}
