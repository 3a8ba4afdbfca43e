// Stand-in for Unity IAP's ProductCollection: the products a store was initialized with.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        private readonly Product[] m_Products;

        public ProductCollection(Product[] products)
        {
            m_Products = products;
        }

        public Product[] all
        {
            get
            {
                return m_Products;
            }
        }

        public Product WithID(string id)
        {
            foreach (Product product in m_Products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }

            return null;
        }
    }
}
