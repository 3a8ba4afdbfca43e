// Stand-in for Unity IAP's ProductDefinition: a product's generic id, store id and type.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }
}
