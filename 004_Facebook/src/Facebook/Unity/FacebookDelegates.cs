/*
 * Result contracts for Facebook calls. IResult carries the error text, parsed dictionary, raw
 * response and cancel flag. Each derived interface adds the fields of one operation, such as a
 * login token, a share post id or request recipients.
 */
namespace Facebook.Unity
{
    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        System.Collections.Generic.IDictionary<string, object> Extras { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        System.Collections.Generic.IEnumerable<string> To { get; }
    }

    /// <summary>
    /// Exposes both a parsed list and a texture, so a graph call can return either data or an
    /// image.
    /// </summary>
    public interface IGraphResult : IResult
    {
        System.Collections.Generic.IList<object> ResultList { get; }

        UnityEngine.Texture2D Texture { get; }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }

    /// <summary>
    /// Internal, so only its own assembly can see it; adds a CallbackId string to the common result
    /// fields.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IPayResult : IResult
    {
        long ErrorCode { get; }
    }

    public interface IResult
    {
        string Error { get; }

        System.Collections.Generic.IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }
}
