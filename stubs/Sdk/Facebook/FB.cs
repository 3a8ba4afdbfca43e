// Stand-in for the Facebook Unity SDK's FB: initializes at once and never signs in; every request answers with an error.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        internal const string NotAvailable = "Facebook is not available in this build";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            // Always false here; in the SDK it is true while a current access token exists.
            get { return false; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // No login dialog is shown and the permissions are ignored: the callback is called at
            // once, before this method returns, with an error.
            if (callback != null)
            {
                callback(new FailedResult(NotAvailable));
            }
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (callback != null)
            {
                callback(new FailedResult(NotAvailable));
            }
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (callback != null)
            {
                callback(new FailedResult(NotAvailable));
            }
        }

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (callback != null)
            {
                callback(new FailedResult(NotAvailable));
            }
        }

        public static class Canvas
        {
            /// <summary>
            /// No payment is made: the callback gets a failed result.
            /// </summary>
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                if (callback != null)
                {
                    callback(new FailedResult(NotAvailable));
                }
            }
        }
    }
}
