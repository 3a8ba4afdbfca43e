// Stand-in for the Facebook Unity SDK's results: the one answer of the stand-in FB, a failure with an error text.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    internal class FailedResult : ILoginResult, IGraphResult, IPayResult, IAppRequestResult
    {
        public FailedResult(string error)
        {
            Error = error;
            ResultDictionary = new Dictionary<string, object>();
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult
        {
            // Always null here; the SDK's results carry the raw response text.
            get { return null; }
        }

        public bool Cancelled
        {
            get { return false; }
        }

        public AccessToken AccessToken
        {
            get { return null; }
        }

        public IList<object> ResultList
        {
            get { return null; }
        }

        public Texture2D Texture
        {
            get { return null; }
        }

        public long ErrorCode
        {
            get { return -1; }
        }

        public string RequestID
        {
            get { return null; }
        }

        public IEnumerable<string> To
        {
            get { return null; }
        }
    }
}
