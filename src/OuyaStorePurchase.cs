/*
 * Minimal purchase record holding only a product id. It always reports valid, returns empty
 * strings for its hash and raw receipt, ignores validation responses and serializes just
 * product_id.
 */
using System;
using UnityEngine;

public class OuyaStorePurchase : StorePurchase, IJSONEncodable {
	public string product_id;

	public StoreProduct product {
		get {
			return StoreManager.instance.GetProduct (product_id);
		}
	}

	public bool isValid {
		get {
			return true;
		}
	}

	public string GenerateUniqueHash () {
		return String.Empty;
	 }

	public void SetReceiptValidationReponse (JSONWrapper json, bool forceSuccess) {
	}

	public string rawReceipt {
		get {
			return String.Empty;
		}
	}

	public void PopulateFromJSON (JSONWrapper json) {
		json.Get ("product_id", ref product_id);
	}

	public string ConvertToJSON () {
		JSONWrapper json = new JSONWrapper ();

		json.Put ("product_id", product_id);

		return json.ToString ();
	}
}
