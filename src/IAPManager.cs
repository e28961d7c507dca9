/*
 * Maps each in-app purchase kind in the IAP enum to its store product id, its reward amount from
 * game settings and its product type. GetIAPList walks the enum, skips NONE, and builds one
 * StoreProduct for each remaining value, using GetIAP for the id, which gives eight products.
 */
using System;
using System.Collections.Generic;

public static class IAPManager
{
	public enum IAP
	{
		NONE,
		SMALL_COINS,
		MEDIUM_COINS,
		LARGE_COINS,
		HUGE_COINS,
		SMALL_POTIONS,
		LARGE_POTIONS,
		UNLOCK_WEAPONS,
		UNLOCK_ARMOUR,
	}

	public static List<StoreProduct> GetIAPList()
	{
		var list = new List<StoreProduct>();
		// Enum.GetValues returns the values in ascending numeric order, so the list follows the
		// declaration order of IAP.
		foreach (IAP val in Enum.GetValues(typeof(IAP)))
		{
			// Skip over NONE - the rest are valid
			if (val != IAP.NONE)
			{
				// Only the two unlock items are non-consumable; every coin and potion pack is
				// consumable and can be bought again.
				StoreProductType type = (val != IAP.UNLOCK_WEAPONS && val != IAP.UNLOCK_ARMOUR) ? StoreProductType.CONSUMABLE : StoreProductType.NON_CONSUMABLE;
				string id = IAPManager.GetIAP(val);
				list.Add(new StoreProduct(id, type));
			}
		}
		return list;
	}

	public static int GetIAPAmount(IAP type)
	{
		// Stays 0 for NONE, UNLOCK_WEAPONS and UNLOCK_ARMOUR, which have no branch below.
		var result = 0;

		if (type == IAP.SMALL_COINS)
		{
			result = (int)GameSettings.instance.definition.storeCoins1;
		}
		else if (type == IAP.MEDIUM_COINS)
		{
			result = (int)GameSettings.instance.definition.storeCoins2;
		}
		else if (type == IAP.LARGE_COINS)
		{
			result = (int)GameSettings.instance.definition.storeCoins3;
		}
		else if (type == IAP.HUGE_COINS)
		{
			result = (int)GameSettings.instance.definition.storeCoins4;
		}
		else if (type == IAP.SMALL_POTIONS)
		{
			result = (int)GameSettings.instance.definition.storePotions1;
		}
		else if (type == IAP.LARGE_POTIONS)
		{
			result = (int)GameSettings.instance.definition.storePotions2;
		}

		return result;
	}

	public static string GetIAP(IAP type)
	{
		// NONE has no branch and returns this empty string.
		var result = string.Empty;

		if (type == IAP.SMALL_COINS)
		{
			result = "com.renrorel.junglerampage.coins1";
		}
		else if (type == IAP.MEDIUM_COINS)
		{
			result = "com.renrorel.junglerampage.coins2";
		}
		else if (type == IAP.LARGE_COINS)
		{
			result = "com.renrorel.junglerampage.coins3";
		}
		else if (type == IAP.HUGE_COINS)
		{
			result = "com.renrorel.junglerampage.coins4";
		}
		else if (type == IAP.SMALL_POTIONS)
		{
			result = "com.renrorel.junglerampage.potions1";
		}
		else if (type == IAP.LARGE_POTIONS)
		{
			result = "com.renrorel.junglerampage.potions2";
		}
		else if (type == IAP.UNLOCK_WEAPONS)
		{
			result = "com.renrorel.junglerampage.unlockweapons";
		}
		else if (type == IAP.UNLOCK_ARMOUR)
		{
			result = "com.renrorel.junglerampage.unlockarmour";
		}

		return result;
	}
}
