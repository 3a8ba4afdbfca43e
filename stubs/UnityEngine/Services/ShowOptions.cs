// Stand-in for Unity Ads' ShowOptions: the callback that hears how a shown ad ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
