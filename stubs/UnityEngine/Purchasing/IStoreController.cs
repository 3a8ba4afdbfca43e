// Stand-in for Unity IAP's IStoreController: the products and the purchase request.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId, string payload);

        void InitiatePurchase(string productId);
    }
}
