// Stand-in for Unity IAP's IGooglePlayConfiguration: the Google Play store configuration.
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }
}
