// Stand-in for Unity IAP's IAppleExtensions: the App Store extension (deferred purchases, restore).
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);

        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }
}
