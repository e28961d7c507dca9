/*
 * Connects the base store to the OUYA SDK. Init starts a coroutine that waits for in-app
 * purchasing to be ready, then asks the SDK for every configured product id. The SDK answers
 * through OuyaGetProductsOnSuccess, which copies names and prices onto matching products and
 * raises the update event. Both listeners stay registered only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;

public class StoreManagerOuya : StoreManager, OuyaSDK.IGetProductsListener, OuyaSDK.IPurchaseListener
{
	StoreProduct purchasing;
	OuyaGameObject ouya;

	public StoreManagerOuya ()
	{
	}

	public override void Init(List<StoreProduct> products)
	{
		UnityEngine.Debug.Log("SMO.Init");

		base.Init (products);

		StartCoroutine(CheckInit());
	}

	IEnumerator CheckInit()
	{
		UnityEngine.Debug.Log("SMO.CheckInit()");

		// Polls once a second and keeps waiting for as long as the SDK reports not ready.
		while (!OuyaSDK.isIAPInitComplete())
		{
			yield return new UnityEngine.WaitForSeconds (1);
		}

		UnityEngine.Debug.Log ("---OuyaSDK.requestProductList");

		List<OuyaSDK.Purchasable> storePurchases = new List<OuyaSDK.Purchasable>();

		for(int i = 0; i < products.Count; i++)
		{
			storePurchases.Add(new OuyaSDK.Purchasable(products[i].id));
		}
		
		OuyaSDK.requestProductList(storePurchases);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		OuyaSDK.registerGetProductsListener(this);
		OuyaSDK.registerPurchaseListener (this);
	}

	protected override void OnDisable()
	{
		base.OnDisable ();

		OuyaSDK.unregisterGetProductsListener(this);
		OuyaSDK.unregisterPurchaseListener (this);
	}

	public override bool MakePurchase (StoreProduct product)
	{
		OuyaSDK.requestPurchase(new OuyaSDK.Purchasable(product.id));

		// Returns true once the request is sent; the outcome arrives later through the purchase
		// listener callbacks.
		return true;
	}

	public override bool CanMakePurchases ()
	{
		return true;
	}

	#region IGetProductsListener

	public void OuyaGetProductsOnSuccess(List<OuyaSDK.Product> ouyaProducts)
	{
		foreach(StoreProduct product in products)
		{
			foreach(OuyaSDK.Product p in ouyaProducts)
			{
				if (product.id == p.identifier)
				{
					product.title = p.getName();
					// For 100 cents, price becomes "1" and formattedPrice "$1.00".
					product.price = (p.getPriceInCents() / 100f).ToString();
					product.formattedPrice = "$" + (p.getPriceInCents() / 100f).ToString("0.00");
					// Products with no matching identifier keep their previous values.
					break;
				}
			}
		}

		RaiseUpdateEvent();
	}

	public void OuyaGetProductsOnFailure(int errorCode, string errorMessage)
	{
	}

	public void OuyaGetProductsOnCancel()
	{
	}

	#endregion

	#region IPurchaseListener

	public void OuyaPurchaseOnSuccess(global::OuyaSDK.Product product)
	{
	}

	public void OuyaPurchaseOnFailure(int errorCode, string errorMessage)
	{
	}

	public void OuyaPurchaseOnCancel()
	{
	}

	#endregion
}
