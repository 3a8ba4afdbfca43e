// Stand-in for Unity IAP's IStoreConfiguration: a store's configuration returned by ConfigurationBuilder.Configure<T>.
namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreConfiguration
    {
    }
}
