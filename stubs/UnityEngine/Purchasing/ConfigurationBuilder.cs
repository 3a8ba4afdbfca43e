// Stand-in for Unity IAP's ConfigurationBuilder: collects the product catalogue and the store configurations.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        private readonly List<IPurchasingModule> m_Modules = new List<IPurchasingModule>();
        private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        private readonly List<IStoreConfiguration> m_Configurations = new List<IStoreConfiguration>();

        private ConfigurationBuilder(IPurchasingModule first, IPurchasingModule[] rest)
        {
            m_Modules.Add(first);
            m_Modules.AddRange(rest);
            // Only Google Play is bound; in Unity the modules bind their store configurations.
            m_Configurations.Add(new GooglePlayConfiguration());
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder(first, rest);
        }

        public List<ProductDefinition> products
        {
            get
            {
                return m_Products;
            }
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            foreach (IStoreConfiguration configuration in m_Configurations)
            {
                if (configuration is T)
                {
                    return (T)configuration;
                }
            }

            throw new ArgumentException("No binding for configuration type " + typeof(T));
        }

        /// <summary>
        /// Adds a product under its generic id; a second product with the same id replaces the first.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            m_Products.RemoveAll(product => product.id == id);
            // storeIDs is ignored: Unity takes the store id from it, but here it is the generic
            // id.
            m_Products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }
}
