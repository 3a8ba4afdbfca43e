// Stand-in for Unity IAP's Product: a product's definition, store metadata and receipt (none: nothing is ever bought here).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata, string receipt)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.receipt = receipt;
        }

        public Product(ProductDefinition definition, ProductMetadata metadata) : this(definition, metadata, null)
        {
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; internal set; }

        public string receipt { get; internal set; }
    }
}
