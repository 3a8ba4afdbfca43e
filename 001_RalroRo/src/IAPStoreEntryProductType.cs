/// <summary>
/// The same values as the store's product types (UnityEngine.Purchasing.ProductType).
/// </summary>
public enum IAPStoreEntryProductType
{
    Consumable = 0,
    NonConsumable = 1,
    Subscription = 2
}
