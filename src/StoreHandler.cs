using System.Collections.Generic;
using UnityEngine;
using Soomla;
using Soomla.Store;


public class StoreHandler : MonoBehaviour {
	
	static StoreHandler _instance;
	Dictionary<string, bool> ownedItems;

	// Use this for initialization
	void Start () {

		Debug.Log ("Store handler start");
		
		// Singleton
		if (_instance != null) {
			Debug.Log ("Store handler already exists");
			// Only the first handler survives scene loads; returning here keeps a duplicate from
			// attaching the store handlers again or calling Initialize a second time.
			Destroy (gameObject);
			return;
		}
		
		_instance = this;
		DontDestroyOnLoad (gameObject);

		ownedItems = new Dictionary<string, bool>();
	
		// Hang a metaphorical light bulb when the store is loaded
		StoreEvents.OnSoomlaStoreInitialized += OnStoreInitialised;
		// Handlers are attached before Initialize below, so no store event raised during
		// initialisation goes unhandled.
		StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshed;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnItemPurchased += OnItemPurchase;
		
		// Start soomla
		print ("Initialise soomla");
		SoomlaStore.Initialize (new StoreAssets ());
	}
	
	// Once this object's been associated with the store
	// Refresh local info in case we bought stuff earlier
	public void OnStoreInitialised (){
		print ("On store initialised");
		UpdateOwnedItems ();
	}
	
	// When the market items refresh
	// Also update in case we got something from the store directly
	public void OnMarketItemsRefreshed (List<MarketItem> items){
		print ("On market items refreshed");
		UpdateOwnedItems ();
	}
	
	// When purchase has succeeded
	// Update in case to reflect this in the dictionary
	public void OnMarketPurchase (PurchasableVirtualItem item, string a, string b, string c){
		print ("On market purchase");
		UpdateOwnedItems ();
	}
	
	// Same as above
	public void OnItemPurchase (PurchasableVirtualItem item, string a){
		print ("On item purchase");
		UpdateOwnedItems ();
	}

	// Function to refresh and update my local info based on the API
	void UpdateOwnedItems(){
		
		List<NonConsumableItem> items = StoreInfo.GetNonConsumableItems ();
		
		foreach (NonConsumableItem item in items){
			print ("Checking balance of item " + item.ItemId);
			// Entries are only ever added, never removed. The key check stops Add from throwing on
			// an item already recorded, since this runs on every store event.
			if (StoreInventory.NonConsumableItemExists (item.ItemId) && 
				!ownedItems.ContainsKey (item.ItemId)) {
				ownedItems.Add (item.ItemId, true);
			}
		}
	}
	
	// Buy!! on the store
	public static void PurchaseItem (string ID){
		// The same ID is passed as both arguments.
		SoomlaStore.BuyMarketItem (ID, ID);
	}
	
	// Refresh everything
	public static void RestorePurchases (){
		SoomlaStore.RestoreTransactions ();
	}
	
	// Check bank to see if the item exists
	public static bool ItemOwned (string ID){
		// Only valid after a StoreHandler has run Start; before that _instance is null.
		return _instance.ownedItems.ContainsKey (ID);
	}
	
	
}
