/*
 * Checks owning, equipping and upgrading gear, buying and selecting a canyon, coin purchases and
 * the wardrobe's unlock rules. Some checks go through menu taps and others call the game manager
 * and wardrobe directly. Paired runs share one prefs file, so each second run only checks what the
 * first saved: the helmet still owned, equipped and upgraded, and the canyon unlocked. Find<T>
 * serves the checks that read a panel's labels or flags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class GearTests
{
	/// <summary>
	/// Returns the component of the first scene object that carries one; if none does, Find yields
	/// null and the call fails.
	/// </summary>
	static T Find<T>() where T : Component
	{
		return Engine.SceneObjects().Find(go => go.GetComponent<T>() != null).GetComponent<T>();
	}

	[Fact]
	public void AnOwnedItemIsEquippedAndUpgradedWithCoinsAndStaysSo()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, GearUp);
		Isolated.Run(prefs, GearUpAgain);
	}

	static void GearUp()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		// What the first crate does: the helmet and the right blaster are won.
		ClothingItem helmet = game.wardrobe.GetClothingItemById(110);
		game.UnlockItem(helmet);
		game.UnlockItem(game.wardrobe.GetHandItemById(101));
		game.FinishUnlockingItems();
		GameSettingsStore.GetInstance().unlockedItems.Add(helmet);
		Play.Tap("gearUpButton");
		// A label reading 1 shows until the head slot is opened.
		Assert.Contains("1", Host.Labels());
		Play.Tap("HEAD");
		Assert.DoesNotContain("1", Host.Labels());
		Play.Tap("LEATHER HELMET");
		// The first press equips the helmet and saves its id under head; health reads +10 and the
		// tokens info stays hidden.
		Play.Tap("buySelectButton");
		Assert.True(helmet.isEquipped);
		Assert.Equal(110, PlayerPrefs.GetInt("head", -1));
		Assert.Equal("+10", Find<StatsPanel>().healthLabel.text.Substring(0, 3));
		Assert.False(Find<GearUpMenu>().tokensInfo.gameObject.activeInHierarchy);
		// The second press upgrades it, leaving 0 coins on both the counter and the coin panel,
		// and health reads +20.
		Play.Tap("buySelectButton");
		Assert.Equal(0, game.coins.GetAmount());
		Assert.Equal("0", Find<CoinPanel>().coinAmountLabel.mainLabel.text);
		Assert.Equal("+20", Find<StatsPanel>().healthLabel.text.Substring(0, 3));
		Assert.True(Find<GearUpMenu>().tokensInfo.gameObject.activeInHierarchy);
		Play.Tap("nextButton");
		Assert.True(Play.IsOpen("CanyonMenu3"));
		Engine.Quit();
		Assert.Empty(Engine.errors);
	}

	static void GearUpAgain()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		ClothingItem helmet = game.wardrobe.GetClothingItemById(110);
		Assert.False(helmet.isLocked);
		Assert.True(helmet.isEquipped);
		// Upgrade level ids are the item id times 1000 plus the level, so 110001 is the helmet
		// after one upgrade.
		Assert.Equal(110001, helmet.upgradeLevel.id);
		Assert.Equal(0, game.coins.GetAmount());
		Play.Tap("gearUpButton");
		// A purchase that succeeds before any item has opened the info panel.
		com.renrorel.market.Market.TestPayNextPurchase();
		Play.Tap("unlockArmourNowButton");
		Assert.False(game.wardrobe.GetClothingItemById(111).isLocked);
		Assert.Empty(Engine.errors);
		Play.Tap("RIGHT_HAND");
		Play.Tap("BLASTER");
		// With 0 coins, the first press on the blaster keeps the store shut and the second opens
		// it.
		Play.Tap("buySelectButton");
		Assert.False(Play.IsOpen("StoreMenu"));
		Play.Tap("buySelectButton");
		Assert.True(Play.IsOpen("StoreMenu"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACanyonIsUnlockedWithCoinsAndPlayedFromItsFirstLevel()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, Canyon);
		Isolated.Run(prefs, CanyonAgain);
	}

	static void Canyon()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		CanyonTypeItem terrain = null;
		Messenger<CanyonTypeItem>.addListener(GameMessageType.OnChangeTerrain, delegate(CanyonTypeItem c) { terrain = c; });
		Play.Tap("canyonButton");
		Play.Tap("ICE CANYON");
		Play.Tap("buySelectButton");
		Assert.True(Play.IsOpen("StoreMenu"));
		Assert.True(game.GetCanyonType(301).isLocked);
		game.coins.AddAmount(1000);
		// From the 250 start coins, 1250 less the canyon's 1000 price leaves 250.
		Play.Tap("buySelectButton");
		Assert.False(game.GetCanyonType(301).isLocked);
		Assert.Equal(250, game.coins.GetAmount());
		// A third press on the owned canyon costs nothing, opens the gear-up menu, posts terrain
		// 301 and sets the starting level to 213.
		Play.Tap("buySelectButton");
		Assert.True(Play.IsOpen("GearUpMenu"));
		Assert.Equal(250, game.coins.GetAmount());
		Assert.Equal(301, terrain.id);
		Assert.Equal(213, GameSettingsStore.GetInstance().startingLevelId);
		Play.Tap("backButton");
		Play.Tap("playButton", 90);
		Assert.Equal(213, Find<CanyonManager>().map.currentCanyonLevel.id);
		// The run then starts on level 213, using the section texture loaded from Resources.
		Assert.Same(Resources.Load("Canyon2/Canyon1"), Find<CanyonManager>().sectionMaterials[0].mainTexture);
		Engine.Quit();
		Assert.Empty(Engine.errors);
	}

	static void CanyonAgain()
	{
		Play.Start();
		Assert.False(GameManager.GetInstance().GetCanyonType(301).isLocked);
	}

	[Fact]
	public void PurchaseItemSpendsCoinsOnlyWhenTheyAreEnough()
	{
		Isolated.Run(Purchase);
	}

	static void Purchase()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		CanyonTypeItem canyon = game.GetCanyonType(301);
		List<int> bought = new List<int>();
		Messenger<int>.addListener(GameMessageType.OnPurchaseItem, delegate(int id) { bought.Add(id); });

		Assert.False(game.CanAfford(canyon, ItemCostType.COINS));
		Assert.False(game.PurchaseItem(canyon, ItemCostType.COINS));
		Assert.True(canyon.isLocked);
		Assert.Equal(250, game.coins.GetAmount());

		// 250 plus 750 meets the price exactly, so the purchase spends all of it and posts 301
		// once.
		game.coins.AddAmount(750);
		Assert.True(game.CanAfford(canyon, ItemCostType.COINS));
		Assert.True(game.PurchaseItem(canyon, ItemCostType.COINS));
		Assert.False(canyon.isLocked);
		Assert.Equal(0, game.coins.GetAmount());
		Assert.Equal(new[] { 301 }, bought.ToArray());

		// Already owned: the saved profile still holds its id once.
		game.coins.AddAmount(1000);
		Assert.True(game.PurchaseItem(canyon, ItemCostType.COINS));
		// The saved profile is base64 text whose content, less its first and last characters, is
		// base64 again.
		string data = Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("data1", null)));
		Assert.Equal("301,*0", Encoding.UTF8.GetString(Convert.FromBase64String(data.Substring(1, data.Length - 2))));
	}

	[Fact]
	public void TheWardrobeUnlocksByIdAndCountsOwnedItemsAtTheirLastUpgrade()
	{
		Wardrobe wardrobe = new Wardrobe();
		wardrobe.Init();
		// Owned helmet at its last level, owned chest plate at its first, gauntlets' last level but not owned.
		wardrobe.ApplyUnlockedItems(new List<int> { 210, 110, 110003, 111, 112003 });
		Assert.False(wardrobe.GetClothingItemById(110).isLocked);
		Assert.Equal(110003, wardrobe.GetClothingItemById(110).upgradeLevel.id);
		Assert.False(wardrobe.GetClothingItemById(111).isLocked);
		Assert.Equal(111000, wardrobe.GetClothingItemById(111).upgradeLevel.id);
		Assert.True(wardrobe.GetClothingItemById(112).isLocked);
		Assert.True(wardrobe.GetHandItemById(100).isLocked);
		// Only the helmet is owned at its last upgrade, so the count is 1, and the gauntlets'
		// level id alone unlocks nothing.
		Assert.Equal(1, wardrobe.GetMaxUpgradedItems());
	}
}
