/*
 * Mobile callback contract that adds app-invite, deferred app-link and token-refresh completions,
 * each receiving a raw message string.
 */
namespace Facebook.Unity.Mobile
{
    using Facebook.Unity;

    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
