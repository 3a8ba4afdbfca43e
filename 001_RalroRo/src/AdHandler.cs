/*
 * Persistent singleton front for banner ads: Init passes the layout to a platform factory once,
 * and the static Show and Hide forward to it afterwards, logging an error if Init has not run.
 */
using UnityEngine;
using System;
using RalroRo.Attributes;

[RalroRoSingleton(DontDestroyOnLoad = true)]
public class AdHandler : RalroRoSingleton<AdHandler>
{
    /// <summary>
    /// Several names share a value, such as Top and TopLeft at 0, so the Android client treats
    /// either as a top AdMob banner.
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

    /// <summary>
    /// Starts with an empty handler so it can be raised without a null check.
    /// </summary>
    public static event Action OnCloseButtonHit = delegate { };

    static Action OnVideoSucceed;
    static Action OnVideoFailed;

    public static bool IsAdFree
    {
        get
        {
            // Always false, so Init always proceeds and Show always calls the factory's Show.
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

    /// <summary>
    /// The string argument is ignored; any call raises OnCloseButtonHit.
    /// </summary>
    public void OnCloseButton(string empty)
    {
        OnCloseButtonHit();
    }
}
