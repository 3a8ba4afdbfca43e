// Stand-in for Unity IAP's ProductMetadata: the store's localized product data (empty: no store answers here).
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public ProductMetadata()
        {
            localizedPriceString = string.Empty;
        }

        public string localizedPriceString { get; internal set; }
    }
}
