// Stand-in for Unity IAP's IPurchaseReceipt: one product's entry in a validated receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }

        string productID { get; }

        DateTime purchaseDate { get; }
    }
}
