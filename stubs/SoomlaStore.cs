// Stand-in for the Soomla store plug-in (Soomla.Store), a billing service: every purchase answers unpaid and nothing
// is owned, restore finds nothing. Only a test's own call (AnswerPaidForTest) makes a purchase go through.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        NonConsumableItem[] GetNonConsumableItems();
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;
    }

    public class MarketItem
    {
        public string ProductId;
        public MarketItem(string productId) { ProductId = productId; }
    }

    public class PurchaseWithMarket
    {
        public MarketItem MarketItem;
        public PurchaseWithMarket(string productId) { MarketItem = new MarketItem(productId); }
    }

    public class NonConsumableItem : PurchasableVirtualItem
    {
        public PurchaseWithMarket PurchaseType;
        public NonConsumableItem(string itemId, PurchaseWithMarket purchaseType) { ItemId = itemId; PurchaseType = purchaseType; }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
        public static Action<PurchasableVirtualItem, string, string, string> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
    }

    public static class StoreInfo
    {
        internal static List<NonConsumableItem> items = new List<NonConsumableItem>();
        public static List<NonConsumableItem> GetNonConsumableItems() { return new List<NonConsumableItem>(items); }
    }

    public static class StoreInventory
    {
        internal static HashSet<string> owned = new HashSet<string>();
        public static bool NonConsumableItemExists(string itemId) { return owned.Contains(itemId); }
    }

    public static class SoomlaStore
    {
        static bool paidForTest;

        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.items = new List<NonConsumableItem>(storeAssets.GetNonConsumableItems());
            if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void BuyMarketItem(string productId, string payload)
        {
            NonConsumableItem item = StoreInfo.items.Find(i => i.PurchaseType.MarketItem.ProductId == productId);
            if (!paidForTest || item == null)
            {
                UnityEngine.Debug.Log("Store: " + productId + " not paid");
                return;
            }
            // Ownership lives only in this in-memory set until Reset, while Soomla itself keeps
            // bought items in its local storage from one run to the next.
            StoreInventory.owned.Add(item.ItemId);
            if (StoreEvents.OnMarketPurchase != null) StoreEvents.OnMarketPurchase(item, payload, "", "");
            if (StoreEvents.OnItemPurchased != null) StoreEvents.OnItemPurchased(item, payload);
        }

        public static void RestoreTransactions()
        {
            List<MarketItem> items = StoreInfo.items.ConvertAll(i => i.PurchaseType.MarketItem);
            if (StoreEvents.OnMarketItemsRefreshFinished != null) StoreEvents.OnMarketItemsRefreshFinished(items);
        }

        /// <summary>Only a test calls this: the purchases after it answer paid.</summary>
        public static void AnswerPaidForTest() { paidForTest = true; }

        internal static void Reset()
        {
            paidForTest = false;
            StoreInfo.items.Clear();
            StoreInventory.owned.Clear();
            StoreEvents.OnSoomlaStoreInitialized = null;
            StoreEvents.OnMarketItemsRefreshFinished = null;
            StoreEvents.OnMarketPurchase = null;
            StoreEvents.OnItemPurchased = null;
        }
    }
}
