// Stand-in for Unity IAP's UnityPurchasing: initializes the store with the builder's products and tells the listener.
namespace UnityEngine.Purchasing
{
    public abstract class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = new Product[builder.products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                // No store answers with prices or titles, so the metadata stays empty.
                products[i] = new Product(builder.products[i], new ProductMetadata());
            }

            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }
    }
}
