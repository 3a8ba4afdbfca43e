// Stand-in for Unity IAP's AppleInAppPurchaseReceipt: an App Store receipt entry (never produced here: no receipt validates).
using System;

namespace UnityEngine.Purchasing.Security
{
    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public int quantity { get; internal set; }

        public string productID { get; internal set; }

        public string transactionID { get; internal set; }

        public string originalTransactionIdentifier { get; internal set; }

        public DateTime purchaseDate { get; internal set; }

        public DateTime cancellationDate { get; internal set; }
    }
}
