/*
 * Wraps the Facebook SDK in a static facade that, after the first scene loads, initializes the SDK
 * when settings allow and optionally logs in. It then fetches the player's name, email and friend
 * list through Graph API calls. Results are kept in shared static fields (CurrentName,
 * CurrentEmail, Friends) and announced through static events, so callers subscribe rather than
 * poll. Logout and re-initialization both wipe those fields. Invites, gift asks and sends, and
 * canvas payments are thin pass-throughs to the SDK's request and pay dialogs.
 */
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;
using System;

public static class FacebookProxy
{
	public enum ShareActionEnum
	{
		send,
		askfor,
		turn
	}

	public class FacebookFriend
	{
		public string Name, ID;
		public Texture2D Image;

		private Sprite sprite;

		/// <summary>
		/// Built on first read once Image is set, covering the whole texture with a centered pivot.
		/// The result is cached, so replacing Image later does not rebuild it, and the property
		/// returns null while no image has arrived.
		/// </summary>
		public Sprite Sprite
		{
			get
			{
				if (sprite == null && Image) {
					sprite = Sprite.Create (Image, new Rect (0f, 0f, Image.width, Image.height), new Vector2 (0.5f, 0.5f));
				}
				return sprite;
			}
		}
	}

	/// <summary>
	/// Null until the first friends response arrives. Each response replaces the list, and
	/// OnInitStaticVariables empties it in place.
	/// </summary>
	public static List<FacebookFriend> Friends;

	/// <summary>
	/// Each event starts with an empty delegate, so raising it never needs a null check.
	/// OnFacebookLoginCount also counts that placeholder, so one real subscriber gives a count of
	/// 2.
	/// </summary>
	public static event Action OnFacebookInitComplete = delegate {
	};

	public static event Action<IResult> OnFacebookLogin = delegate {
	};

	public static event Action OnFacebookLogout = delegate {
	};

	public static event Action OnFacebookNameReceived = delegate {
	};

	public static event Action<string> OnFacebookEmailReceived = delegate {
	};

	/// <summary>
	/// The name starts empty but the email starts null until a reset or a fetch sets it.
	/// </summary>
	private static string currentName = string.Empty, currentEmail;

	#region Proxy Life Cycle events

	/// <summary>
	/// Runs once after the first scene loads. The friends-and-name handler is attached before Init,
	/// so a login started by the InitAndLogin setting also triggers it.
	/// </summary>
	[RuntimeInitializeOnLoadMethod (RuntimeInitializeLoadType.AfterSceneLoad)]
	public static void InitializePlugin ()
	{
		Debug.Log ("FacebookProxy: InitializePlugin: " + ProtoLoader <FacebookProxySettings>.Instance.Allowed + " " + ProtoLoader <FacebookProxySettings>.Instance.Enabled);
		if (ProtoLoader <FacebookProxySettings>.Instance.Allowed) {
			if (ProtoLoader <FacebookProxySettings>.Instance.GetFriendsAfterLogin) {
				OnFacebookLogin += result => {
					if (IsLoggedIn) {
						GetFriends ();
						GetCurrentUserName ();
					}
				};
			}
			Init ();
		}
	}

	#endregion

	#region properties

	public static bool IsInitialized { get { return FB.IsInitialized; } }

	public static bool IsLoggedIn { get { return FB.IsLoggedIn; } }

	public static bool IsLoggingIn { get; set; }

	public static string CurrentName {
		get{ return currentName; }
		set{ currentName = value; }
	}

	public static string CurrentEmail {
		get{ return currentEmail; }
		set{ currentEmail = value; }
	}

	/// <summary>
	/// The friends permission is requested only when friends will be fetched after login.
	/// </summary>
	public static string[] Scope {
		get {
			if (ProtoLoader <FacebookProxySettings>.Instance.GetFriendsAfterLogin) {
				return new string[]{ "public_profile", "email", "user_friends" };
			} else {
				return new string[]{ "public_profile", "email" };
			}
		}
	}

	public static int OnFacebookLoginCount { get { return OnFacebookLogin.GetInvocationList ().Length; } }

	#endregion

	#region private FB methods

	public static void OnHideUnity (bool param)
	{
	}

	/// <summary>
	/// Repeated calls do nothing once the SDK reports initialized. Profile fields are cleared
	/// before the SDK starts. In the init callback, a configured login is started before
	/// OnFacebookInitComplete fires, so listeners may already see a login in progress.
	/// </summary>
	public static void Init ()
	{
		Debug.Log ("Facebook Plugin Init Was Called! IsInitialized: " + IsInitialized);
		if (!IsInitialized) {
			Debug.Log ("Calling FB Init");
			// Initialize the Facebook SDK
			OnInitStaticVariables();
			FB.Init (() => {
				Debug.Log ("Facebook Plugin Init Ended");
				if (ProtoLoader <FacebookProxySettings>.Instance.InitAndLogin) {
					Login ();
				}
				OnFacebookInitComplete ();
			}, OnHideUnity);
			Debug.Log ("Calling FB Init End");
		}
		Debug.Log ("IsInitialized: " + IsInitialized);
	}

	/// <summary>
	/// IsLoggingIn blocks a second dialog while one is open. When the player is already logged in,
	/// no dialog opens and OnFacebookLogin is raised with a null result, so handlers must not
	/// assume a result object.
	/// </summary>
	public static void Login ()
	{
		Debug.Log ("Facebook Plugin Login Was Called: " + FB.IsLoggedIn);
		if (IsLoggingIn) {
			return;
		}
		if (!FB.IsLoggedIn) {
			IsLoggingIn = true;
			Debug.Log ("Trying to log in");
			FB.LogInWithReadPermissions (Scope, result => {
				Debug.Log ("Facebook Plugin Login Ended.  Forwarding actions: " + OnFacebookLoginCount);
				// Cleared before the handlers run, so a handler that calls Login again is not
				// turned away by the guard above.
				IsLoggingIn = false;
				Debug.Log (result.Error);
				OnFacebookLogin (result);
				OnAfterLogin ();

				// The error warning appears only after the login handlers have already run.
				if (!FB.IsLoggedIn) {
					Warning warning = new Warning ();
					warning.AddLine (result.Error ?? "Unkown error");
					warning.AddButton ("Close", () => {
					});
					WarningGUI.Show (warning);
				}
			});
		} else {
			IsLoggingIn = false;
			Debug.Log ("Already Logged in. Forwarding actions: " + OnFacebookLoginCount);
			OnFacebookLogin (null);
			OnAfterLogin ();
		}
	}

	/// <summary>
	/// Driven by settings separate from the handler added in InitializePlugin. With both
	/// GetFriendsAfterLogin and GetNameAfterLogin on, the name is requested twice.
	/// </summary>
	public static void OnAfterLogin ()
	{
		if (FB.IsLoggedIn) {
			if (ProtoLoader <FacebookProxySettings>.Instance.GetNameAfterLogin) {
				GetCurrentUserName ();
			}
			if (ProtoLoader <FacebookProxySettings>.Instance.GetEmailAfterLogin) {
				GetCurrentEmail ();
			}
		}
	}

	public static void Logout ()
	{
		Debug.Log ("Facebook Plugin Logout Was Called: " + FB.IsLoggedIn);
		if (FB.IsLoggedIn) {
			Debug.Log ("Trying to log out");
			FB.LogOut ();
			// Cached profile data is wiped before OnFacebookLogout fires, so listeners already see
			// empty values.
			OnInitStaticVariables();
			OnFacebookLogout ();
		} else {
			Debug.Log ("Not Logged in no need to log out. Forwarding actions: " + OnFacebookLoginCount);
		}
	}

	public static void OnInitStaticVariables(){
		CurrentEmail = string.Empty;
		CurrentName = string.Empty;
		if (Friends != null) {
			Friends.Clear ();
		}
	}

	#endregion

	#region FB graph API requests

	public static void GetCurrentUserName ()
	{
		// A missing name field yields an empty string. The name is copied into Global.UserName
		// before the event fires.
		FB.API ("me?fields=name", HttpMethod.GET, result => {
			object value;
			string name = result.ResultDictionary.TryGetValue ("name", out value) ? (string)value : string.Empty;
			CurrentName = name;
			Global.UserName = CurrentName;
			OnFacebookNameReceived ();
		});
	}

	public static void GetCurrentUserGender (Action<string> callback)
	{
		FB.API ("me?fields=gender", HttpMethod.GET, result => {
			object value;
			string gender = result.ResultDictionary.TryGetValue ("gender", out value) ? (string)value : string.Empty;
			callback (gender);
		});
	}

	public static void GetCurrentEmail ()
	{
		FB.API ("me?fields=email", HttpMethod.GET, result => {
			object value;
			string email = result.ResultDictionary.TryGetValue ("email", out value) ? (string)value : string.Empty;
			CurrentEmail = email;
			OnFacebookEmailReceived (CurrentEmail);
		});
	}

	/// <summary>
	/// Requires an active login; otherwise it only logs an error and OnFinish never runs.
	/// </summary>
	public static void GetFriends (bool needPicture = true, Action OnFinish = null)
	{
		if (FB.IsLoggedIn) {
			FB.API ("me/friends", HttpMethod.GET, result => {
				// Expects a data list of dictionaries with id and name keys, read by direct cast
				// and key lookup.
				object dataValue;
				if (result.ResultDictionary == null || !result.ResultDictionary.TryGetValue ("data", out dataValue)) {
					Debug.LogError ("GetFriends: " + (result.Error ?? "No friends data."));
					if (OnFinish != null) {
						OnFinish ();
					}
					return;
				}
				List<object> data = (List<object>)dataValue;
				Friends = new List<FacebookFriend> ();
				for (int i = 0, cacheMainCount = data.Count; i < cacheMainCount; i++) {
					Dictionary<string,object> user = (Dictionary<string, object>)data [i];
					Friends.Add (new FacebookFriend () {
						ID = (string)user ["id"],
						Name = (string)user ["name"]
					});
				}
				if (needPicture) {
					for (int i = 0, cacheMainCount = Friends.Count; i < cacheMainCount; i++) {
						// Copied on each iteration so each download callback writes into its own
						// friend.
						FacebookFriend friend = Friends [i];
						// OnFinish runs once for every picture response, whether or not it
						// succeeded, and also once more right after this loop.
						NetworkController.GET ("https://graph.facebook.com/" + friend.ID + "/picture?type=large", (b, www) => {
							if (b) {
								friend.Image = www.texture;
								Debug.Log (friend.Name + " image done!");
							}
							if (OnFinish != null) {
								OnFinish ();
							}
						});
					}
				}
				if (OnFinish != null) {
					OnFinish ();
				}
			});
		} else {
			Debug.LogError ("GetFriends: Not logged in yet.");
		}
	}

	#endregion

	#region FB Payment

	public static void Pay (string productID, FacebookDelegate<IPayResult> buyResultDelegate = null)
	{
		var cacheFacebookDelegate = buyResultDelegate;
		// Buys a quantity of 1 of the given product with the purchaseitem action; every other
		// payment option is null.
		FB.Canvas.Pay (productID, "purchaseitem", 1, null, null, null, null, null, cacheFacebookDelegate);
	}

	#endregion

	#region Inviting 

	/// <summary>
	/// The Invite, AskFor and Send overloads differ only in which of recipient cap, data and title
	/// they forward; every other request option is null. AskFor and Send also tag the request with
	/// the matching action type and the object it refers to.
	/// </summary>
	public static void Invite (string message, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, null, null, null, null, null, null, callback);
	}

	public static void Invite (string message, int? maxRecepient, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, null, null, null, maxRecepient, null, null, callback);
	}

	public static void Invite (string message, int? maxRecepient = null, string title = "", FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, null, null, null, maxRecepient, null, title, callback);
	}

	public static void Invite (string message, int? maxRecepient = null, string title = "", string data = "", FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, null, null, null, maxRecepient, data, title, callback);
	}

	public static void AskFor (string message, string objectID, int? maxRecepient, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.ASKFOR, objectID, null, null, maxRecepient, null, null, callback);
	}

	public static void AskFor (string message, string objectID, int? maxRecepient, string data, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.ASKFOR, objectID, null, null, maxRecepient, data, null, callback);
	}

	public static void AskFor (string message, string objectID, int? maxRecepient = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.ASKFOR, objectID, null, null, maxRecepient, data, title, callback);
	}

	public static void Send (string message, string objectID, int? maxRecepient, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.SEND, objectID, null, null, maxRecepient, null, null, callback);
	}

	public static void Send (string message, string objectID, int? maxRecepient, string data, FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.SEND, objectID, null, null, maxRecepient, data, null, callback);
	}

	public static void Send (string message, string objectID, int? maxRecepient = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
	{
		FB.AppRequest (message, OGActionType.SEND, objectID, null, null, maxRecepient, data, title, callback);
	}

	#endregion
}
