// Stand-in for Unity IAP's GooglePlayReceipt: a Google Play receipt entry (never produced here: no receipt validates).
using System;

namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; internal set; }

        public string transactionID { get; internal set; }

        public string purchaseToken { get; internal set; }

        public DateTime purchaseDate { get; internal set; }

        public GooglePurchaseState purchaseState { get; internal set; }
    }
}
