/*
 * Decides when to ask the player for a store rating and persists that progress with protobuf
 * through StorageManager. Each TryToFire call reports whether the rating dialog was shown and then
 * counts one more event, so the dialog appears once the count has reached five for a build the
 * player has not rated or declined. The dialog's buttons either record the current build, which
 * silences the helper until the build number changes, or reset the count so the player is asked
 * again after more events.
 */
using RalroRo;
using ProtoBuf;
using System;
using UnityEngine;


[ProtoContract]
public class RateHelper
{
    /// <summary>
    /// Because the count is incremented after the check, the dialog first shows on the sixth
    /// TryToFire call: calls one to five see counts 0 to 4, and call six sees 5.
    /// </summary>
    public const int EventCountToFire = 5;

    /// <summary>
    /// Loaded lazily from storage on first access, then cached for the rest of the session.
    /// </summary>
    private static RateHelper instance;

    /// <summary>
    /// The build number, as text, that the player rated or declined; the dialog is suppressed while
    /// it matches the current build.
    /// </summary>
    [ProtoMember(1)]
    public string RatedVersion;

    [ProtoMember(2)]
    public int CurrentEventCount;

    public static RateHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = StorageManager.Data<RateHelper>();
            }

            return instance;
        }
    }

    public static void Save()
    {
        StorageManager.Save<RateHelper>(true);
    }

    /// <summary>
    /// When an earlier build was rated or declined, the in-memory count restarts at zero at load
    /// and that record is cleared, so later launches keep the saved count.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void Init()
    {
		if (!string.IsNullOrEmpty(Instance.RatedVersion) && Instance.RatedVersion != ProtoLoader<RalroRo.ComponentSettings>.Instance.AppBuild.ToString())
		{
			Instance.CurrentEventCount = 0;
			Instance.RatedVersion = null;
		}
    }

    static void IncreaseEvent()
    {
        Instance.CurrentEventCount++;
        Save();
    }

	/// <summary>
	/// OnFinish gets true only when the dialog is shown, and it is called before the player
	/// answers. The event is counted in every branch, even right after showing the dialog.
	/// </summary>
	public static void TryToFire(Action<bool> OnFinish = null)
    {
		if (Instance.RatedVersion != ProtoLoader<RalroRo.ComponentSettings>.Instance.AppBuild.ToString())
		{
	        if (Instance.CurrentEventCount >= EventCountToFire)
	        {
	            ShowPanel();

	            if (OnFinish != null)
	                OnFinish(true);
	        }
	        else if (OnFinish != null)
	            OnFinish(false);
		}
		else if (OnFinish != null)
			OnFinish(false);

        IncreaseEvent();
    }

    private static void Rate()
    {
		// Opens the Android store page for the configured store ID.
		Application.OpenURL("market://details?id=" + ProtoLoader<RalroRo.ComponentSettings>.Instance.AndroidStoreID);
    }

    /// <summary>
    /// Button1 rates and Button2 declines; both record the current build, so the helper stays quiet
    /// until the build changes. Button3 and Cancel reset the count, so the dialog waits for more
    /// events.
    /// </summary>
    private static void ShowPanel()
    {
        NativeDialogManager.CreateNativeDialog("Enjoying " + ProtoLoader<RalroRo.ComponentSettings>.Instance.AppName +"?", "Please take a minute and rate the game if you like it. Thank you for your support!", "Rate it now", "Don't ask again", "Remind me later", (cb) =>
        {
            switch (cb)
            {
                case NativeDialogResult.Button1:
                    Debug.Log("NativeDialogResult.Button1");
                    Rate();
                    Instance.RatedVersion = ProtoLoader<RalroRo.ComponentSettings>.Instance.AppBuild.ToString();
                    Save();
                    break;
                case NativeDialogResult.Button2:
                    Debug.Log("NativeDialogResult.Button2");
                    Instance.RatedVersion = ProtoLoader<RalroRo.ComponentSettings>.Instance.AppBuild.ToString();
                    Save();
                    break;
                case NativeDialogResult.Button3:
                    Debug.Log("NativeDialogResult.Button3");
                    Instance.CurrentEventCount = 0;
                    Save();
                    break;
                case NativeDialogResult.Cancel:
                    Debug.Log("NativeDialogResult.Cancel");
                    Instance.CurrentEventCount = 0;
                    Save();
                    break;
                default:
                    break;
            }
        });
    }
}
