// Stand-in for Unity IAP's Google Play configuration: keeps the public key it is given.
namespace UnityEngine.Purchasing
{
    internal class GooglePlayConfiguration : IGooglePlayConfiguration
    {
        public string publicKey { get; private set; }

        public void SetPublicKey(string key)
        {
            publicKey = key;
        }
    }
}
