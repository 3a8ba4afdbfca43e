// Stand-in for Unity IAP's AppleAppStore: the store name used in IDs.
namespace UnityEngine.Purchasing
{
    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }
}
