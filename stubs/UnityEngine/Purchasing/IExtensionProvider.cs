// Stand-in for Unity IAP's IExtensionProvider: hands out store-specific extensions.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
}
