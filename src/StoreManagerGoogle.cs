/*
 * Drives Google Play billing through a native Android plugin class and turns its JSON callbacks
 * into store events. Init hands the product ids to the plugin. The billing-support callback then
 * triggers an inventory fetch, which refreshes existing purchases and product details. Successful
 * purchases pass through a StoreValidation queue processed each Update, which can reject local
 * duplicates or wait for external receipt validation. Off Android the plugin is never created and
 * MakePurchase returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreManagerGoogle : StoreManager {
	private readonly StoreValidation<GoogleStorePurchase> validation = new StoreValidation<GoogleStorePurchase>();

	private bool isBillingSupported = false;
	private AndroidJavaClass pluginClass;

	public override void Init (List<StoreProduct> products) {
		base.Init (products);

		// The plugin receives consumable ids separately from the full id list.
		List<StoreProduct> consumables = products.FindAll (obj => obj.type == StoreProductType.CONSUMABLE);

		string[] skus = new string[consumables.Count];
		string[] skusAll = new string[products.Count];

		for (int i = 0; i < skus.Length; i++) {
			skus [i] = consumables [i].id;
		}

		for (int i = 0; i < skusAll.Length; i++) {
			skusAll [i] = products [i].id;
		}

		if (Application.platform == RuntimePlatform.Android) {
			pluginClass = new AndroidJavaClass ("com.renrorel.market.Market");
			bool consumeUnrecognized = false;
			pluginClass.CallStatic ("Init", GameSettings.instance.buildSettings.androidPublicKey, skus, skusAll, consumeUnrecognized);
		}
	}

	public void ExternalOnBillingSupported (string jsonString) {
		JSONWrapper json = new JSONWrapper (jsonString);
		isBillingSupported = json.GetBool ("supported", true);

		if (Application.platform == RuntimePlatform.Android) {
			pluginClass.CallStatic ("GetInventory");
		}
	}

	public void ExternalOnInventoryResponse (string jsonString) {
		JSONWrapper json = new JSONWrapper (jsonString);

		List<GoogleStorePurchase> nativePurchases = new List<GoogleStorePurchase>();
		json.Get<GoogleStorePurchase>("purchases", ref nativePurchases);

		// Existing purchases are replaced, not merged, and the event fires only when at least one
		// purchase came back.
		existingPurchases = new List<StorePurchase> ();
		foreach (GoogleStorePurchase obj in nativePurchases) {
			existingPurchases.Add (obj);
		}

		if (existingPurchases.Count > 0) {
			RaiseExistingPurchasesUpdatedEvent();
		}

		List<StoreProduct> products = new List<StoreProduct> ();
		json.Get<StoreProduct> ("products", ref products);

		products.ForEach (newObj => {
			StoreProduct oldObj = this.products.Find (obj => obj.id == newObj.id);
			if (oldObj != null) {
				// Plugin details are copied onto matching products by a JSON round trip. Ids not
				// already known are ignored.
				oldObj.PopulateFromJSON((JSONWrapper)newObj.ConvertToJSON());
			}
				});
		RaiseUpdateEvent ();
	}

	public void ExternalOnPurchaseFailed (string jsonString) {
		Debug.Log ("BALLS - jsonString:" + jsonString);

		JSONWrapper json = new JSONWrapper (jsonString);

		GoogleStorePurchase purchase = new GoogleStorePurchase ();
		// A failure without a readable purchase is raised with a null purchase.
		if (!json.Get<GoogleStorePurchase> ("purchase", ref purchase)) {
			purchase = null;
		}

		RaisePurchaseFailedEvent (purchase, json.GetString("error", "Unknown"));
	}

	public void ExternalOnPurchaseSuccess (string jsonString) {
		JSONWrapper json = new JSONWrapper (jsonString);

		GoogleStorePurchase purchase = new GoogleStorePurchase ();
		json.Get<GoogleStorePurchase> ("purchase", ref purchase);

		// With local duplicate checking on, a purchase the queue already holds is reported as
		// failed instead of added.
		if (useLocalDuplicateValidation &&
		    validation.Exists (purchase)) {
			RaisePurchaseFailedEvent (purchase, "Local duplicate");
		} else {
			validation.Add (purchase, useExternalReceiptValidation);
			// With external validation on, success or failure is raised later from
			// HandleExternalValidation.
			if (useExternalReceiptValidation == false) {
				RaisePurchaseSuccessEvent(purchase);
			}
		}
	}

	protected override void OnEnable () {
		base.OnEnable ();
		validation.OnValidation += HandleExternalValidation;
	}

	protected override void OnDisable () {
		base.OnDisable ();
		validation.OnValidation -= HandleExternalValidation;
	}

	void HandleExternalValidation (GoogleStorePurchase purchase) {
		// isValid needs both a parsed receipt and the flag set by SetReceiptValidationReponse.
		if (purchase.isValid == true) {
			RaisePurchaseSuccessEvent(purchase);
		} else {
			RaisePurchaseFailedEvent(purchase, "External validation failed");
		}
	}

	void Update () {
		validation.Process ();
	}

	protected override void HandleNewSession () {
		if (Application.platform == RuntimePlatform.Android) {
			pluginClass.CallStatic ("GetInventory");
		}
	}

	public override bool CanMakePurchases () {
		return isBillingSupported;
	}

	public override bool MakePurchase (StoreProduct product) {
		if (Application.platform == RuntimePlatform.Android) {
			return pluginClass.CallStatic<bool> ("Purchase", product.id);
		}
		return true;
	}

	void OnApplicationQuit () {
		if (Application.platform == RuntimePlatform.Android) {
			pluginClass.CallStatic ("Dispose");
		}
	}
}
