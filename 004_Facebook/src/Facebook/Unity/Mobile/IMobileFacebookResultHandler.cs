/*
 * Mobile result contract matching the callback handler, except that its three completion methods
 * take a parsed ResultContainer instead of a string.
 */
namespace Facebook.Unity.Mobile
{
    using Facebook.Unity;

    internal interface IMobileFacebookResultHandler : IFacebookResultHandler
    {
        void OnAppInviteComplete(ResultContainer resultContainer);

        void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);

        void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
    }
}
