// Stand-in for Unity IAP's IPurchasingModule: a store module given to ConfigurationBuilder.Instance.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
