// Stand-in for Unity IAP's GooglePurchaseState.
namespace UnityEngine.Purchasing.Security
{
    public enum GooglePurchaseState
    {
        Purchased = 0,
        Cancelled = 1
    }
}
