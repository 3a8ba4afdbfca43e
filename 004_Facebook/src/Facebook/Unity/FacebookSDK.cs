/*
 * Delegates and enums shared by the Facebook calls: a result callback restricted to IResult types,
 * init and Unity-visibility callbacks, HTTP verbs, Open Graph action kinds, share dialog modes and
 * platform kinds.
 */
namespace Facebook.Unity
{
    using UnityEngine;

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void InitDelegate();

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }

    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }

    internal enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer
    }
}
