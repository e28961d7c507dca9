/*
 * Holds the player's persistent game state and applies it to the canyon level list and the
 * wardrobe. That state is two currencies, the set of unlocked item and level ids, the best score
 * and a generated user id. Init builds the currencies, registers text placeholders and criteria
 * factories, and subscribes to reward, remote-action and settings events. It then loads the saved
 * profile and unlocks whatever it lists. Item purchases, restores and level unlocks add ids to
 * availableCustomisableItemIds, which SetStoredProfile writes with the best score as a double
 * Base64 string and GetStoredProfile reads back. Lock flags are derived from that list, so
 * LockEverything must precede ApplyUnlockedItems whenever the list shrinks.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Text;

public class GameManager : StaticScript
{
	/// <summary>
	/// Returns the shared instance through ResourceScriptManager, passing whether the application
	/// is currently playing.
	/// </summary>
	public static GameManager GetInstance()
	{
		return ResourceScriptManager.GetInstance<GameManager>(Application.isPlaying);
	}
	
	public Wardrobe wardrobe = new Wardrobe();
	
	[HideInInspector]
	public GameMode currentMode;
	
	/// <summary>
	/// Ordered list of canyon types, each with an ordered level array; GetFirstLevel and
	/// GetLastUnlockedLevel both depend on this order.
	/// </summary>
	public List<CanyonTypeItem> canyonTypes;
	
	public Currency coins;
	public Currency potions;
	
	public bool isAmazon;
	public InitialMode initialMode;
	
	/// <summary>
	/// Ids of every unlocked level, canyon type and wardrobe item, and the only collection
	/// persisted by SetStoredProfile. Each Add is guarded by a Contains check, except the single
	/// Add right after Clear in Reset, so ids stay unique.
	/// </summary>
	private List<int> availableCustomisableItemIds = new List<int>();
	
	public CharacterStats characterStats = new CharacterStats();
	
	/// <summary>
	/// Raised by RegisterScore and loaded by GetStoredProfile, and saved with the id list.
	/// </summary>
	private int bestScore;
	
	public string userId = string.Empty;
	
	/// <summary>
	/// Sound state captured when a video starts, so OnVideoFinished only turns sound back on if the
	/// player had it on.
	/// </summary>
	private bool isPrevSoundOn;
	
	public bool hasPurchasedAllWeapons = false;
	public bool hasPurchasedAllArmour = false;
	
	protected override void Awake()
	{
		base.Awake();
		Debug.Log("GameManager.Awake");
		
		Init();
	}
	
	private void Init()
	{
		// The user id is read or created before anything else in Init.
		CreateUserId();
		
		Debug.Log("GameManager.Init");
		
		coins = new Currency((int) GameSettings.instance.definition.startCoins);
		coins.dataId = 1;
		coins.tapjoyID1 = "YOUR_TAPJOY_COINS_CURRENCY_ID_1";
		coins.tapjoyID2 = "YOUR_TAPJOY_COINS_CURRENCY_ID_2";
		coins.sponsorPayID = "Jungle Rampage Coins";

		// The placeholder delegates read the currency when the placeholder is resolved, so text
		// shows the current amount rather than the starting amount.
		ReflectiveStrings.Add("[Coins]", delegate() { return coins.GetAmount().ToString(); });
		
		potions = new Currency((int) GameSettings.instance.definition.startPotions);
		potions.tapjoyID2 = "YOUR_TAPJOY_POTIONS_CURRENCY_ID";
		potions.dataId = 2;
		ReflectiveStrings.Add("[Potions]", delegate() { return potions.GetAmount().ToString(); });
		ReflectiveStrings.Add("[Level]", delegate() { return GetLastUnlockedLevel().ToString(); });
		
		// Registers factories by name; each invocation of a delegate creates a fresh criteria
		// object.
		Criteria.AddCriteria("LevelCriteria", delegate() { return new GameLevelCriteria(); });
		Criteria.AddCriteria("PurchasedCriteria", delegate() { return new PurchasedCriteria(); });
		Criteria.AddCriteria("VideoCriteria", delegate() { return new VideoCriteria(); });
		
		// The wardrobe must be initialised before OnGameSettingsUpdated below, because
		// UpdateItemCosts looks items up by id in it.
		wardrobe.Init();
		
		RemoteActionManager.onRemoteAction += OnRemoteAction;
		
		GameSettings.gameSettingsUpdated += OnGameSettingsUpdated;
		// Applied once now as well as on every later settings update; the ApplyUnlockedItems
		// inside it runs before the profile is loaded, so the call at the end of Init is what
		// applies saved unlocks.
		OnGameSettingsUpdated();
		
		TapjoyHandler.onCurrencyEarnedEvent += OnCurrencyEarnedEvent;
		VungleHandler.onVideoEarnedEvent += OnCurrencyEarnedEvent;
		FlurryHandler.onVideoEarnedEvent += OnCurrencyEarnedEvent;
		AdColonyHandler.onVideoEarnedEvent += OnCurrencyEarnedEvent;
		
		AdColonyHandler.onVideoStarted += OnVideoStarted;
		AdColonyHandler.onVideoFinished += OnVideoFinished;
		
		// Loads saved ids and the best score into memory; the following ApplyUnlockedItems turns
		// those ids into cleared lock flags.
		GetStoredProfile();
		
		ApplyUnlockedItems();
	}
	
	/// <summary>
	/// Mutes sound while a video plays, remembering whether it was on.
	/// </summary>
	private void OnVideoStarted()
	{
		isPrevSoundOn = GlobalSoundManager.GetInstance().isSoundOn;
		GlobalSoundManager.GetInstance().ToggleSound(false);
	}
	
	private void OnVideoFinished()
	{
		if(isPrevSoundOn)
		{
			GlobalSoundManager.GetInstance().ToggleSound(true);
		}
	}
	
	/// <summary>
	/// Returns the saved id, or builds a 64-character random string, saves it under "userId" and
	/// returns it. For each character a coin flip picks one of two character-code ranges, then a
	/// random code is drawn from that range.
	/// </summary>
	private string CreateUserId()
	{
		// create unique id, persist it and return it
		userId = PlayerPrefs.GetString("userId", string.Empty);
		
		if (userId == string.Empty)
		{
			// no userId!  we need to create one
			
			int cNum = 64;
			userId = string.Empty;
			for (int i = 0; i < cNum; i++)
			{
				int l = 0;
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					l = UnityEngine.Random.Range(65, 90);
				}
				else
				{
					l = UnityEngine.Random.Range(97, 122);
				}
				userId += Convert.ToChar(l);
			}
			
			PlayerPrefs.SetString("userId", userId);
		}		
		
		return userId;
	}
	
	/// <summary>
	/// Maps a reward's currency id to coins or potions, checking potions first. The plain names
	/// "potions" and "coins" match case-insensitively, while the currency ID fields must match
	/// exactly. An id that matches nothing adds no currency, but the gained-currency alert still
	/// opens with the raw id and amount.
	/// </summary>
	public void OnCurrencyEarnedEvent(string currencyID, int amount)
	{
		Debug.Log("OnCurrencyEarnedEvent - currencyID:" + currencyID + ", amount:" + amount);
		
		if (currencyID.ToLower() == "potions")
		{
			// update potions
			potions.AddAmount(amount);
		}
		else if (currencyID == potions.tapjoyID2)
		{
			potions.AddAmount(amount);
		}
		else if (currencyID.ToLower() == "coins")
		{
			// update coins
			coins.AddAmount(amount);
		}
		else if (currencyID == coins.tapjoyID1)
		{
			// update tapjoy coins ID
			coins.AddAmount(amount);
		}
		else if (currencyID == coins.tapjoyID2)
		{
			coins.AddAmount(amount);
		}
		
		WindowManager2.GetInstance("Alerts", -30f).OpenWindowOverlay("AlertGainedCurrencyMenu", new AlertGainedCurrencyMenuParams() { currencyID = currencyID, amount = amount });
	}
	
	private void OnEnable()
	{
		StoreManager.OnPurchaseSuccess += HandleProductPurchaseSuccess;
		StoreManager.OnExistingPurchasesUpdated += HandleStoreManagerOnExistingPurchasesUpdated;
	}
	
	/// <summary>
	/// Handles restored purchases: each unlock-weapons or unlock-armour product sets its flag and
	/// unlocks every hand or clothing item. The profile is saved once at the end, and only if at
	/// least one such product was found.
	/// </summary>
	private void HandleStoreManagerOnExistingPurchasesUpdated(List<StorePurchase> purchases)
	{
		Debug.Log("GM_c:" + purchases.Count);
		bool hasChanged = false;
		foreach (StorePurchase item in purchases)
		{
			Debug.Log("---item.product.id:" + item.product.id);
			if(item.product.id == IAPManager.GetIAP(IAPManager.IAP.UNLOCK_WEAPONS))
			{
				hasPurchasedAllWeapons = true;
				
				hasChanged = true;
				
				foreach (HandItem wardrobeHandItem in wardrobe.handItems)
				{
					UnlockItem(wardrobeHandItem);
				}
			}
			else if(item.product.id == IAPManager.GetIAP(IAPManager.IAP.UNLOCK_ARMOUR))
			{
				hasPurchasedAllArmour = true;
				
				hasChanged = true;
				
				foreach (ClothingItem wardrobeClothing in wardrobe.clothingItems)
				{
					UnlockItem(wardrobeClothing);
				}
			}
		}
		
		if(hasChanged)
		{
			FinishUnlockingItems();
		}
	}
	
	private void OnDisable()
	{
		StoreManager.OnPurchaseSuccess -= HandleProductPurchaseSuccess;
		StoreManager.OnExistingPurchasesUpdated -= HandleStoreManagerOnExistingPurchasesUpdated;
	}
	
	/// <summary>
	/// Reports the receipt to a tracking endpoint and only logs the reply. It then finds the IAP
	/// enum value whose product id matches and grants it. The break means only the first matching
	/// value is handled, and a product matching none grants nothing.
	/// </summary>
	void HandleProductPurchaseSuccess (StorePurchase purchase)
	{
		Debug.Log("HandleProductPurchaseSuccess( " + purchase.product.id + " )");

		AuthWWW www = new AuthWWW("http://www.purchases.example/trackpurchase/", GameSettings.instance.buildSettings.projectKey);
		
		www.form.Add("receipt", purchase.rawReceipt);
		www.form.Add("purchase", purchase.product.id);
		www.form.Add("position", GetLastUnlockedLevel() - 209);
		www.Send(delegate(AuthWWW.Result obj) 
		{
			Debug.Log("FOSYC - " + obj.json);
			return;
		});
		
		foreach (IAPManager.IAP iap in Enum.GetValues(typeof(IAPManager.IAP)))
		{
			if (purchase.product.id == IAPManager.GetIAP(iap))
			{
				Debug.Log("HandleProductPurchaseSuccess() - Purchased: " + iap + " Gem Value: " + IAPManager.GetIAPAmount(iap), this);
				
				RawplotItem itemToTrack = new RawplotItem();
				
				int amount = IAPManager.GetIAPAmount(iap);
				
				if (iap == IAPManager.IAP.SMALL_POTIONS || iap == IAPManager.IAP.LARGE_POTIONS)
				{
					WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertGainedCurrencyMenu", new AlertGainedCurrencyMenuParams() { currencyID = "Potions", amount = amount });
					
					potions.AddAmount(amount);
					
					// Tracking happens only when GetRawplotItem returns true for this key; the
					// currency is credited either way.
					if (GameSettings.instance.definition.GetRawplotItem(ref itemToTrack, "GetPotions_CompletePurchase"))
					{
						itemToTrack.intParamOne = amount.ToString();
						Rawplot.Track(itemToTrack);
					}
				}
				else if (iap == IAPManager.IAP.SMALL_COINS || iap == IAPManager.IAP.MEDIUM_COINS || iap == IAPManager.IAP.LARGE_COINS || iap == IAPManager.IAP.HUGE_COINS)
				{
					WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertGainedCurrencyMenu", new AlertGainedCurrencyMenuParams() { currencyID = "Coins", amount = amount });
					
					coins.AddAmount(amount);
					
					if (GameSettings.instance.definition.GetRawplotItem(ref itemToTrack, "GetCoins_CompletePurchase"))
					{
						itemToTrack.intParamOne = amount.ToString();
						Rawplot.Track(itemToTrack);
					}
				}
				else if(iap == IAPManager.IAP.UNLOCK_WEAPONS)
				{
					// Unlocks every hand item in memory, then FinishUnlockingItems saves all the
					// new ids in one write.
					foreach (HandItem item in wardrobe.handItems)
					{
						UnlockItem(item);
					}
					
					FinishUnlockingItems();
					
					if (GameSettings.instance.definition.GetRawplotItem(ref itemToTrack, "UnlockWeapons_CompletePurchase"))
					{
						itemToTrack.intParamOne = amount.ToString();
						Rawplot.Track(itemToTrack);
					}
				}
				else if(iap == IAPManager.IAP.UNLOCK_ARMOUR)
				{
					foreach (ClothingItem item in wardrobe.clothingItems)
					{
						UnlockItem(item);
					}
					
					FinishUnlockingItems();
					
					if (GameSettings.instance.definition.GetRawplotItem(ref itemToTrack, "UnlockArmour_CompletePurchase"))
					{
						itemToTrack.intParamOne = amount.ToString();
						Rawplot.Track(itemToTrack);
					}
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Restores the initial profile: the id list is left holding only 210, which is saved, then
	/// everything is locked and that single id is re-applied. Locking first is needed because
	/// ApplyUnlockedItems only ever clears lock flags. Currencies and the best score are not
	/// touched here.
	/// </summary>
	public void Reset()
	{
		availableCustomisableItemIds.Clear();
		availableCustomisableItemIds.Add(210);
		
		SetStoredProfile();
		
		LockEverything();
		ApplyUnlockedItems();
	}
	
	/// <summary>
	/// Reset saves the fresh profile, then DeleteAll erases every PlayerPrefs key, including that
	/// profile and the user id; the in-memory state keeps the reset values.
	/// </summary>
	public void ResetEverything()
	{
		Reset();
		
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// True when the id one above the configured potion unlock level is in the unlocked list.
	/// </summary>
	public bool ArePotionsUnlocked()
	{
		Debug.Log("---GameSettings.instance.definition.potionUnlockLevel:" + GameSettings.instance.definition.potionUnlockLevel);
		
		return availableCustomisableItemIds.Contains((int)GameSettings.instance.definition.potionUnlockLevel + 1);
	}
	
	/// <summary>
	/// Handles server-pushed actions by type. Amounts that fail to parse are ignored, and unknown
	/// types, like the two empty cases, do nothing. "web" shows the payload in an in-app web view
	/// and "external" passes it to Application.OpenURL.
	/// </summary>
	private void OnRemoteAction(RemoteAction action)
	{
		switch(action.type)
		{
			case "web":
				EtceteraAndroid.showWebView(action.payload);
				break;
			case "coins":
				int coinAmount = 0;
				bool coinResult = int.TryParse(action.payload, out coinAmount);
				if(coinResult)
				{
					coins.AddAmount(coinAmount);
					WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertGainedCurrencyMenu", new AlertGainedCurrencyMenuParams() { currencyID = "Coins", amount = coinAmount });
				}
				break;
			case "potions":
				int potionAmount = 0;
				bool potionResult = int.TryParse(action.payload, out potionAmount);
				if(potionResult)
				{
					potions.AddAmount(potionAmount);
					WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertGainedCurrencyMenu", new AlertGainedCurrencyMenuParams() { currencyID = "Potions", amount = potionAmount });
				}
				break;
			case "chartboost":
				break;
			case "chartboostinter":
				break;
			case "external":
				Application.OpenURL(action.payload);
				break;
		}
	}
	
	/// <summary>
	/// Reapplies settings overrides in order: item costs, then canyon level definitions, then
	/// unlock flags.
	/// </summary>
	private void OnGameSettingsUpdated()
	{
		UpdateItemCosts();
		UpdateCanyonDefs();
		ApplyUnlockedItems();
	}
	
	/// <summary>
	/// For each override, searches all canyon types for the first level with the same id and
	/// repopulates its tips and stages. The break on hasFoundMatch ends the search at that first
	/// match, and an override with no matching id changes nothing.
	/// </summary>
	private void UpdateCanyonDefs()
	{
		int n = GameSettings.instance.definition.overrideCanyonLevelDefItems.Length;
		for (int i = 0; i < n; i++)
		{
			OverrideCanyonLevelDef overrideCanyonLevelDef = GameSettings.instance.definition.overrideCanyonLevelDefItems[i];
			
			for (int j = 0; j < canyonTypes.Count; j++) 
			{
				CanyonTypeItem canyonTypeItem = canyonTypes[j];
				
				bool hasFoundMatch = false;
				
				for (int k = 0; k < canyonTypeItem.levels.Length; k++) 
				{
					if (overrideCanyonLevelDef.id == canyonTypeItem.levels[k].id)
					{
						canyonTypeItem.levels[k].Populate(overrideCanyonLevelDef.tips, overrideCanyonLevelDef.stages);
						hasFoundMatch = true;
						break;
					}
				}
				
				if (hasFoundMatch)
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Copies hand-item and armour overrides onto wardrobe items looked up by id; overrides whose
	/// id the wardrobe doesn't return are skipped.
	/// </summary>
	private void UpdateItemCosts()
	{
		int n = GameSettings.instance.definition.overrideHandItems.Length;
		for (int i = 0; i < n; i++)
		{
			OverrideHandItem overrideHandItem = GameSettings.instance.definition.overrideHandItems[i];
			HandItem item = wardrobe.GetHandItemById(overrideHandItem.itemId);
			if (item != null)
			{
				item.Populate(overrideHandItem);
			}
		}

		n = GameSettings.instance.definition.overrideArmourItems.Length;
		for (int i = 0; i < n; i++)
		{
			OverrideArmourItem overrideArmourItem = GameSettings.instance.definition.overrideArmourItems[i];
			ClothingItem item = wardrobe.GetClothingItemById(overrideArmourItem.itemId);
			if (item != null)
			{
				item.Populate(overrideArmourItem);
			}
		}
	}
	
	/// <summary>
	/// Locks every level of every canyon type, then every wardrobe item; the reverse loop order has
	/// no effect on the result.
	/// </summary>
	public void LockEverything()
	{
		int n = canyonTypes.Count;
		for (int i = n - 1; i >= 0; i--)
		{
			CanyonTypeItem type = canyonTypes[i];
			
			int m = type.levels.Length;
			for (int j = 0; j < m; j++)
			{
				type.levels[j].isLocked = true;
			}
		}
		
		wardrobe.LockAllItems();
	}
	
	/// <summary>
	/// Clears the lock flag on each canyon type and level whose id is in the list, then hands the
	/// list to the wardrobe; it never sets a flag back to locked.
	/// </summary>
	public void ApplyUnlockedItems()
	{
		int n = canyonTypes.Count;
		for (int i = n - 1; i >= 0; i--)
		{
			CanyonTypeItem type = canyonTypes[i];
			
			// A bought canyon is saved by its id (PurchaseItem).
			if (availableCustomisableItemIds.Contains(type.id))
			{
				type.isLocked = false;
			}
			
			int m = type.levels.Length;
			for (int j = 0; j < m; j++)
			{
				if (availableCustomisableItemIds.Contains(type.levels[j].id))
				{
					type.levels[j].isLocked = false;
				}
			}
		}
		
		wardrobe.ApplyUnlockedItems(availableCustomisableItemIds);
	}
	
	/// <summary>
	/// Assumes at least one canyon type with at least one level; otherwise the indexing throws.
	/// </summary>
	public int GetFirstLevel()
	{
		return canyonTypes[0].levels[0].id;
	}
	
	/// <summary>
	/// Walks levels in list order and returns the id of the last level before the first locked one.
	/// With levels A and B unlocked and C locked it returns B's id. It returns 0 if the very first
	/// level is locked, and the final level's id if none are locked.
	/// </summary>
	public int GetLastUnlockedLevel()
	{
		int id = 0;
		
		int n = canyonTypes.Count;
		for (int i = 0; i < n; i++)
		{
			CanyonTypeItem type = canyonTypes[i];
			
			int m = type.levels.Length;
			for (int j = 0; j < m; j++)
			{
				if (type.levels[j].isLocked)
				{
					return id;
				}
				
				id = type.levels[j].id;
			}
		}
		
		return id;
	}
	
	/// <summary>
	/// Linear search over every level of every type; returns null if no level has the id.
	/// </summary>
	public CanyonLevelItem GetLevel(int levelId)
	{
		int n = canyonTypes.Count;
		for (int i = 0; i < n; i++)
		{
			CanyonTypeItem type = canyonTypes[i];
			
			int m = type.levels.Length;
			for (int j = 0; j < m; j++)
			{
				if (type.levels[j].id == levelId)
				{
					return type.levels[j];
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Records a completed level id and saves. The action calls fire only the first time one of the
	/// four listed ids is added, and the profile is saved even when the id was already present.
	/// </summary>
	public void UnlockLevel(int id)
	{
		if (!availableCustomisableItemIds.Contains(id))
		{
			if (id == 215)
			{
				Debug.LogWarning("Level 5 completed");
				TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_LEVEL_5");
			}
			else if (id == 213)
			{
				Debug.LogWarning("Level 3 completed");
				TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_LEVEL_3");
			}
			else if (id == 217)
			{
				Debug.LogWarning("Level 7 completed");
				TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_LEVEL_7");
			}
			else if (id == 220)
			{
				Debug.LogWarning("Level 10 completed");
				TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_LEVEL_10");
			}
			
			availableCustomisableItemIds.Add(id);
		}
		
		SetStoredProfile();
	}
	
	/// <summary>
	/// Unlocks in memory and records the id but does not save; callers batch several calls and then
	/// call FinishUnlockingItems once.
	/// </summary>
	public void UnlockItem(AttachableItem item)
	{
		Debug.Log("GM.UnlockItem - item:" + item.name);
		item.isLocked = false;
		if (!availableCustomisableItemIds.Contains(item.id))
		{
			availableCustomisableItemIds.Add(item.id);
		}
	}

	public void FinishUnlockingItems()
	{
		SetStoredProfile();
	}
	
	/// <summary>
	/// Only coin costs are handled. After CanAfford passes, the first cost of the requested type is
	/// spent, the id recorded and saved, and OnPurchaseItem posted. For example, a 50-coin cost
	/// with 80 held leaves 30 and returns true; any other cost type returns false.
	/// </summary>
	public bool PurchaseItem(CustomisableItem item, ItemCostType costType)
	{
		if (CanAfford(item, costType))
		{
			// remove cost from appropriate total & persist data

			foreach (ItemCost cost in item.costs)
			{
				if (costType == cost.type)
				{
					switch (costType)
					{
						case ItemCostType.COINS:
							coins.SpendAmount(cost.val);
							
							if (!availableCustomisableItemIds.Contains(item.id))
							{
								availableCustomisableItemIds.Add(item.id);
							}
							
							item.isLocked = false;
							
							SetStoredProfile();
							
							Messenger<int>.postMessage(GameMessageType.OnPurchaseItem, item.id);
							
							return true;
					}
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Spends a coin price and records itemId in the unlocked list without changing any item's lock
	/// flag; the result is saved.
	/// </summary>
	public bool PurchaseUpgrade(int itemId, int cost)
	{
		if (CanAfford(cost, ItemCostType.COINS))
		{
			// remove cost from appropriate total & persist data
			
			coins.SpendAmount(cost);
			
			if (!availableCustomisableItemIds.Contains(itemId))
			{
				availableCustomisableItemIds.Add(itemId);
			}
			
			SetStoredProfile();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Compares coins against the first cost entry of the requested type; an item with no such
	/// entry, or a non-coin type, counts as unaffordable.
	/// </summary>
	public bool CanAfford(CustomisableItem item, ItemCostType costType)
	{
		foreach (ItemCost cost in item.costs)
		{
			if (costType == cost.type)
			{
				switch (costType)
				{
					case ItemCostType.COINS:
						return coins.GetAmount() >= cost.val;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Only coin prices are supported; other cost types return false.
	/// </summary>
	public bool CanAfford(int price, ItemCostType costType)
	{
		switch (costType)
		{
			case ItemCostType.COINS:
				return coins.GetAmount() >= price;
		}
		
		return false;
	}
	
	public CanyonTypeItem GetCanyonType(int id)
	{
		foreach (CanyonTypeItem item in canyonTypes)
		{
			if (item.id == id)
			{
				return item;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Saves only on a strictly higher score, so an equal score causes no write.
	/// </summary>
	public void RegisterScore(int score)
	{
		Debug.Log("registerScore() - score:" + score + ", bestScore:" + bestScore);
		if (score > bestScore)
		{
			bestScore = score;
			SetStoredProfile();
		}
	}
	
	public int GetBestScore()
	{
		return bestScore;
	}
	
	/// <summary>
	/// Reverses SetStoredProfile: decode Base64, drop the first and last character, decode Base64
	/// again, then split on '*'. The part before '*' is a comma list ending in a trailing comma, so
	/// the loop stops one short to skip the final empty piece. Ids that fail to parse or already
	/// exist are skipped. Returns false, loading nothing, when no profile is stored.
	/// </summary>
	private bool GetStoredProfile()
	{
		string data = PlayerPrefs.GetString("data1", string.Empty);
		
		if (data != string.Empty)
		{
			Encoding en = Encoding.UTF8;
			byte[] base2 = System.Convert.FromBase64String(data);
			string dataString = en.GetString(base2);
			
			byte[] base3 = System.Convert.FromBase64String(dataString.Substring(1, dataString.Length - 2));
			string dataString2 = en.GetString(base3);
			
			string[] dataArray = dataString2.Split('*');
			
			string[] levels = dataArray[0].Split(',');
			int n = levels.Length - 1;
			for (int i = 0; i < n; i++)
			{
				if (levels[i] != string.Empty)
				{
					int id = 0;
					bool result = int.TryParse(levels[i], out id);
					if (result)
					{
						if (!availableCustomisableItemIds.Contains(id))
						{
							availableCustomisableItemIds.Add(id);
						}
					}
				}
			}
			// A best score that fails to parse leaves bestScore at 0, because TryParse sets its
			// out value to 0 on failure.
			int.TryParse(dataArray[1], out bestScore);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Builds "id,id,...,*best", Base64-encodes it, wraps the result in one character on each side
	/// and Base64-encodes again. Ids 5 and 7 with best 120 give "5,7,*120" before encoding, and an
	/// empty list gives "*120". PlayerPrefs.Save then writes it out immediately.
	/// </summary>
	private void SetStoredProfile()
	{
		string levelIds = string.Empty;
		
		int levelNum = availableCustomisableItemIds.Count;
		for (int i = 0; i < levelNum; i++)
		{
			levelIds = levelIds + availableCustomisableItemIds[i] + ",";
		}

		Encoding en = Encoding.UTF8;
		string dataString = levelIds + "*" + bestScore;
		byte[] base3 = en.GetBytes(dataString);
		string dataString2 = System.Convert.ToBase64String(base3);
		byte[] base2 = en.GetBytes("y" + dataString2 + "c");
		string data = System.Convert.ToBase64String(base2);
		
		PlayerPrefs.SetString("data1", data);
		
		PlayerPrefs.Save();
	}
	
	private void ClearEverything()
	{
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.DeleteKey("data1");
		}
	}
}
