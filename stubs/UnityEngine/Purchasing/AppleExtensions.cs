// Stand-in for Unity IAP's App Store extension: no transaction is ever restored or deferred.
using System;

namespace UnityEngine.Purchasing
{
    internal class AppleExtensions : IAppleExtensions
    {
        private Action<Product> m_DeferredListener;

        public void RestoreTransactions(Action<bool> callback)
        {
            // Unity reports false when the restore could not run; no store is reached here.
            if (callback != null)
            {
                callback(false);
            }
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
            m_DeferredListener = callback;
        }
    }
}
