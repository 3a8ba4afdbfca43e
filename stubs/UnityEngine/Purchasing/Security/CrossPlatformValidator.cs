// Stand-in for Unity IAP's CrossPlatformValidator: validates no receipt (every receipt is refused with IAPSecurityException).
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Receipt not validated: no store validation is available.");
        }
    }
}
