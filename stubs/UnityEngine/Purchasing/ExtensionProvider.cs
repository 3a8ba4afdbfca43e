// Stand-in for Unity IAP's extension provider: hands out the App Store extension.
namespace UnityEngine.Purchasing
{
    internal class ExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions m_AppleExtensions = new AppleExtensions();

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (m_AppleExtensions is T)
            {
                return (T)(object)m_AppleExtensions;
            }

            return default(T);
        }
    }
}
