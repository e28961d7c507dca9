// Stands in for the OUYA ODK Unity plug-in (OuyaSDK, OuyaGameObject): the product list comes back with plain prices, and a purchase is cancelled unless a test pays for it.
using System.Collections.Generic;
using UnityEngine;

public static class OuyaSDK
{
	public class Product
	{
		public string identifier;

		internal Product(string identifier)
		{
			this.identifier = identifier;
		}

		public string getName()
		{
			return identifier;
		}

		public int getPriceInCents()
		{
			return 99;
		}
	}

	public class Purchasable
	{
		internal readonly string productId;

		public Purchasable(string productId)
		{
			this.productId = productId;
		}
	}

	public interface IGetProductsListener
	{
		void OuyaGetProductsOnSuccess(List<Product> products);
		void OuyaGetProductsOnFailure(int errorCode, string errorMessage);
		void OuyaGetProductsOnCancel();
	}

	public interface IPurchaseListener
	{
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}

	static readonly List<IGetProductsListener> productsListeners = new List<IGetProductsListener>();
	static readonly List<IPurchaseListener> purchaseListeners = new List<IPurchaseListener>();
	static bool payNext;

	/// <summary>
	/// For tests only: the next purchase succeeds.
	/// </summary>
	public static void TestPayNextPurchase()
	{
		payNext = true;
	}

	/// <summary>
	/// Always true here, where the real plug-in reports true only once in-app purchasing has been
	/// set up.
	/// </summary>
	public static bool isIAPInitComplete()
	{
		return true;
	}

	public static void registerGetProductsListener(IGetProductsListener listener)
	{
		productsListeners.Add(listener);
	}

	public static void unregisterGetProductsListener(IGetProductsListener listener)
	{
		productsListeners.Remove(listener);
	}

	public static void registerPurchaseListener(IPurchaseListener listener)
	{
		purchaseListeners.Add(listener);
	}

	public static void unregisterPurchaseListener(IPurchaseListener listener)
	{
		purchaseListeners.Remove(listener);
	}

	public static void requestProductList(List<Purchasable> purchasables)
	{
		List<Product> products = purchasables.ConvertAll(p => new Product(p.productId));
		PluginCallbacks.Later(() =>
		{
			foreach (IGetProductsListener listener in productsListeners.ToArray())
				listener.OuyaGetProductsOnSuccess(products);
		});
	}

	public static void requestPurchase(Purchasable purchasable)
	{
		Debug.Log("OuyaSDK.requestPurchase(" + purchasable.productId + ")");
		bool paid = payNext;
		payNext = false;
		PluginCallbacks.Later(() =>
		{
			foreach (IPurchaseListener listener in purchaseListeners.ToArray())
			{
				if (paid)
					listener.OuyaPurchaseOnSuccess(new Product(purchasable.productId));
				else
					listener.OuyaPurchaseOnCancel();
			}
		});
	}
}

/// <summary>
/// Empty here, unlike the ODK's OuyaGameObject, which receives the Java side's messages.
/// </summary>
public class OuyaGameObject : MonoBehaviour
{
}
