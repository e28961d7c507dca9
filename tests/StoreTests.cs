/*
 * Checks coin packs, receipt validation and restore through the store manager and the market
 * class's test hooks. TestPayNextPurchase lets the next purchase succeed, and TestOwn marks a
 * product owned before the start.
 */
using System.Collections.Generic;
using com.renrorel.market;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void AnUnpaidPackIsRefusedAndAPaidOneAddsItsCoins()
	{
		Isolated.Run(BuyCoins);
	}

	static void BuyCoins()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		int coins = game.coins.GetAmount();
		Play.Tap("storeButton");
		Play.Tap("coins1Button");
		// With no paid purchase set up, the pack fails and the coins stay put.
		Assert.Contains("PURCHASE FAILED", Host.Labels());
		Assert.Equal(coins, game.coins.GetAmount());
		Market.TestPayNextPurchase();
		Play.Tap("coins1Button");
		Assert.Equal(coins + (int)GameSettings.instance.definition.storeCoins1, game.coins.GetAmount());
		Assert.True(Play.IsOpen("AlertGainedCurrencyMenu"));
		Play.Tap("okButton");
		Assert.False(Play.IsOpen("AlertGainedCurrencyMenu"));
		Play.Tap("closeButton");
		Assert.False(Play.IsOpen("StoreMenu"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ValidationRefusesADuplicateAndAsksTheServerOnlyWhenSet()
	{
		Isolated.Run(Validation);
	}

	static void Validation()
	{
		Play.Start();
		StoreManagerGoogle store = (StoreManagerGoogle)StoreManager.instance;
		List<string> results = new List<string>();
		// Successes log the purchase's unique hash, here equal to the order id, and failures log
		// the reason.
		StoreManager.OnPurchaseSuccess += p => results.Add("ok " + p.GenerateUniqueHash());
		StoreManager.OnPurchaseFailed += (p, reason) => results.Add(reason);
		store.ExternalOnPurchaseSuccess(Receipt("a", "sig"));
		store.ExternalOnPurchaseSuccess(Receipt("a", "sig"));
		Assert.Equal(new[] { "ok a", "Local duplicate" }, results);
		// With external validation on, results arrive later: none are added at once, and after
		// five frames b succeeds and c fails.
		GameSettings.instance.definition.usePurchaseValidationExternal = true;
		store.ExternalOnPurchaseSuccess(Receipt("b", "sig"));
		store.ExternalOnPurchaseSuccess(Receipt("c", ""));
		Assert.Equal(2, results.Count);
		Engine.Frames(5);
		Assert.Equal(new[] { "ok a", "Local duplicate", "ok b", "External validation failed" }, results);
	}

	static string Receipt(string order, string signature)
	{
		// The signed data holds the order id, the small coins product and purchase state 0,
		// wrapped with the signature in a purchase object.
		string data = MiniJSON.jsonEncode(new Dictionary<string, object> { { "orderId", order }, { "productId", IAPManager.GetIAP(IAPManager.IAP.SMALL_COINS) }, { "purchaseState", 0 } });
		return MiniJSON.jsonEncode(new Dictionary<string, object> { { "purchase", new Dictionary<string, object> { { "signedData", data }, { "signature", signature } } } });
	}

	[Fact]
	public void RestoreUnlocksAllWeaponsAlreadyBought()
	{
		Isolated.Run(Restore);
	}

	static void Restore()
	{
		Market.TestOwn(IAPManager.GetIAP(IAPManager.IAP.UNLOCK_WEAPONS));
		Play.Start();
		Wardrobe wardrobe = GameManager.GetInstance().wardrobe;
		// Owning the weapons unlock restores every hand item while some clothing stays locked, so
		// the store drops only the weapons button.
		Assert.True(wardrobe.handItems.TrueForAll(i => !i.isLocked));
		Assert.Contains(wardrobe.clothingItems, i => i.isLocked);
		Play.Tap("storeButton");
		Assert.Null(Host.FindInput("unlockWeaponsButton"));
		Assert.NotNull(Host.FindInput("unlockArmourButton"));
	}
}
