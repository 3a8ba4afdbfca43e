// Stand-in for Unity IAP's GooglePurchaseState.
namespace UnityEngine.Purchasing.Security
{
    public enum GooglePurchaseState
    {
        Purchased,
        Cancelled,
        Refunded
    }
}
