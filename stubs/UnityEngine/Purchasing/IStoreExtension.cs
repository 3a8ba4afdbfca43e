// Stand-in for Unity IAP's IStoreExtension: a store-specific extension returned by IExtensionProvider.GetExtension<T>.
namespace UnityEngine.Purchasing
{
    public interface IStoreExtension
    {
    }
}
