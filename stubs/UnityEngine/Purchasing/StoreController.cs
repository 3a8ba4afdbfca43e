// Stand-in for Unity IAP's store controller: holds the initialized products and answers every purchase unpaid (the listener hears a failure).
namespace UnityEngine.Purchasing
{
    public sealed class StoreController : IStoreController
    {
        private readonly IStoreListener m_Listener;
        private readonly ProductCollection m_Products;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            m_Products = products;
        }

        public ProductCollection products
        {
            get
            {
                return m_Products;
            }
        }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(productId, string.Empty);
        }

        /// <summary>
        /// No store takes payment here: a known product fails with PurchasingUnavailable, an
        /// unknown id with ProductUnavailable.
        /// </summary>
        public void InitiatePurchase(string productId, string payload)
        {
            Product product = m_Products.WithID(productId);
            if (product == null)
            {
                Debug.Log("Unable to purchase unknown product with id: " + productId);
                m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, productId, ProductType.Consumable), new ProductMetadata()), PurchaseFailureReason.ProductUnavailable);
                return;
            }

            m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}
