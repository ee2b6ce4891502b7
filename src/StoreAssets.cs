using Soomla.Store;

/// <summary>
/// The store's asset list: one non-consumable item, unlimited_mode, bought on the market under the same id.
/// </summary>
public class StoreAssets : IStoreAssets
{
    public NonConsumableItem[] GetNonConsumableItems()
    {
        return new NonConsumableItem[] { new NonConsumableItem("unlimited_mode", new PurchaseWithMarket("unlimited_mode")) };
    }
}
