/*
 * Plain data holder for the fields of a Google Play signed receipt, read from and written to JSON
 * under matching key names. GoogleStorePurchase builds one from its signedData string.
 */
using UnityEngine;

public class GoogleStoreSignedData : IJSONEncodable {
	/// <summary>
	/// Named values for purchaseState.
	/// </summary>
	public const int STATE_PURCHASED = 0;
	public const int STATE_CANCELLED = 1;
	public const int STATE_REFUNDED = 2;
	public const int STATE_EXPIRED = 3;

	public string 	notificationId;
	public string	orderId;
	public string	packageName;
	public string	productId;
	/// <summary>
	/// Read and written as a long, so a value beyond int range survives the round trip.
	/// </summary>
	public long 	purchaseTime;
	public int 		purchaseState;
	public string 	developerPayload;
	public string	purchaseToken;


	public void PopulateFromJSON (JSONWrapper json) {
		json.Get ("notificationId", ref notificationId);
		json.Get ("orderId", ref orderId);
		json.Get ("packageName", ref packageName);
		json.Get ("productId", ref productId);
		json.Get ("purchaseTime", ref purchaseTime);
		json.Get ("purchaseState", ref purchaseState);
		json.Get ("developerPayload", ref developerPayload);
		json.Get ("purchaseToken", ref purchaseToken);
	}

	public string ConvertToJSON () {
		JSONWrapper json = new JSONWrapper ();

		json.Put ("notificationId", notificationId);
		json.Put ("orderId", orderId);
		json.Put ("packageName", packageName);
		json.Put ("productId", productId);
		json.Put ("purchaseTime", purchaseTime);
		json.Put ("purchaseState", purchaseState);
		json.Put ("developerPayload", developerPayload);
		json.Put ("purchaseToken", purchaseToken);

		return json.ToString ();
	}
}
