/*
 * Holds a Google Play purchase as its raw signed-data string, its signature and a validity flag.
 * The receipt is parsed again from signedData on every access, so isValid, GenerateUniqueHash,
 * product and ToString each re-parse it. The JSON methods round-trip the string, the signature and
 * the flag.
 */
using System;
using UnityEngine;

public class GoogleStorePurchase : StorePurchase, IJSONEncodable {
	private bool valid = false;

	public string	signedData;
	public string	signature;

	public GoogleStoreSignedData receipt {
		get {
			if (signedData == null) {
				return null;
			} else {
				GoogleStoreSignedData signedData = new GoogleStoreSignedData ();
				// Each backslash-quote pair becomes a plain quote before parsing, so receipt text
				// whose inner quotes are escaped still parses.
				signedData.PopulateFromJSON(new JSONWrapper(this.signedData.Replace ("\\\"", "\"")));
				return signedData;
			}
		}
	}

	public bool isValid {
		get {
			return receipt != null && valid;
		}
	}

	public string GenerateUniqueHash () {
		return receipt.orderId;
	}

	public StoreProduct product {
		get {
			return StoreManager.instance.GetProduct (receipt.productId);
		}
	}

	public string rawReceipt {
		get {
			JSONWrapper json = new JSONWrapper ();

			json.Put ("signedData", signedData);
			json.Put ("signature", signature);

			return json.ToString ();
		}
	}

	public void SetReceiptValidationReponse (JSONWrapper json, bool forceSuccess) {
		valid = true;

		GoogleStorePurchase purchase = new GoogleStorePurchase ();
		if (json.Get<GoogleStorePurchase> ("result", ref purchase)) {
			// With forceSuccess true, valid ends true whether or not a result entry exists.
			// Otherwise it copies the flag of the nested result purchase, or becomes false when
			// there is none.
			valid = forceSuccess ? true : purchase.valid;
		} else {
			valid = forceSuccess ? true : false;
		}
	}

	public string ConvertToJSON () {
		JSONWrapper json = new JSONWrapper ();

		json.Put ("signedData", signedData);
		json.Put ("signature", signature);
		json.Put ("valid", valid);

		return json.ToString ();
	}

	public void PopulateFromJSON (JSONWrapper json) {
		json.Get ("signedData", ref signedData);
		json.Get ("signature", ref signature);
		json.Get ("valid", ref valid);
	}

	public override string ToString () {
		return string.Format ("[GoogleStorePurchase: isValid={0}, product={1}]", this.isValid, this.product.id);
	}
}
