// Stand-in for Unity IAP's PurchaseEventArgs: the product of a processed purchase.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
