// Stands in for the game's Java billing plug-in (com.renrorel.market.Market, Google Play in-app billing): billing is supported, nothing is owned, and a purchase is cancelled unless a test pays for it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.renrorel.market
{
	public static class Market
	{
		static string[] consumables;
		static string[] all;
		static readonly ArrayList owned = new ArrayList();
		static bool payNext;

		/// <summary>
		/// For tests only: the next purchase succeeds.
		/// </summary>
		public static void TestPayNextPurchase()
		{
			payNext = true;
		}

		/// <summary>
		/// For tests only: the inventory holds a purchase of sku, as after a purchase on another install.
		/// </summary>
		public static void TestOwn(string sku)
		{
			owned.Add(Purchased(sku));
		}

		// What the Java side sends back by UnitySendMessage to the store object.
		static void Send(string method, Dictionary<string, object> json)
		{
			string message = MiniJSON.jsonEncode(json);
			PluginCallbacks.Later(() => Engine.SendMessageTo("StoreManagerGoogle", method, message));
		}

		public static void Init(string publicKey, string[] skus, string[] skusAll, bool consumeUnrecognized)
		{
			Debug.Log("Market.Init(" + skusAll.Length + " products)");
			consumables = skus;
			all = skusAll;
			Send("ExternalOnBillingSupported", new Dictionary<string, object> { { "supported", true } });
		}

		public static void GetInventory()
		{
			ArrayList products = new ArrayList();
			foreach (string sku in all)
			{
				products.Add(new Dictionary<string, object>
				{
					{ "id", sku },
					{ "type", Array.IndexOf(consumables, sku) >= 0 ? "CONSUMABLE" : "NON_CONSUMABLE" },
					{ "title", sku },
					{ "description", "" },
					{ "price", "0.99" },
					{ "currencySymbol", "$" },
					{ "currencyCode", "USD" },
					{ "formattedPrice", "$0.99" }
				});
			}
			Send("ExternalOnInventoryResponse", new Dictionary<string, object> { { "purchases", new ArrayList(owned) }, { "products", products } });
		}

		/// <summary>
		/// Starts the purchase flow; the player does not pay, so it is cancelled.
		/// </summary>
		public static bool Purchase(string sku)
		{
			Debug.Log("Market.Purchase(" + sku + ")");
			if (!payNext)
			{
				Send("ExternalOnPurchaseFailed", new Dictionary<string, object> { { "error", "User cancelled" } });
				return true;
			}
			payNext = false;
			Dictionary<string, object> purchase = Purchased(sku);
			// A consumable is consumed at once; anything else stays owned.
			if (Array.IndexOf(consumables, sku) < 0)
				owned.Add(purchase);
			Send("ExternalOnPurchaseSuccess", new Dictionary<string, object> { { "purchase", purchase } });
			return true;
		}

		public static void Dispose()
		{
			Debug.Log("Market.Dispose()");
		}

		// A purchase as Google Play reports it: the signed data is itself JSON text.
		static Dictionary<string, object> Purchased(string sku)
		{
			string order = Guid.NewGuid().ToString("N");
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{ "orderId", "GPA." + order },
				{ "productId", sku },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "purchaseToken", order }
			};
			return new Dictionary<string, object> { { "signedData", MiniJSON.jsonEncode(data) }, { "signature", "" } };
		}
	}
}
