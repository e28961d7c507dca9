using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item the player can own; Outfit holds only what is worn. The editor sets the shader the
/// runner's armour is painted with.
/// </summary>
[Serializable]
public class Wardrobe
{
	public List<ClothingItem> clothingItems = new List<ClothingItem>();
	public List<HandItem> handItems = new List<HandItem>();
	public Shader shader;

	/// <summary>
	/// Builds the catalogue, every item locked. Settings overrides (GameManager.UpdateItemCosts) and
	/// the saved unlocks are applied over it afterwards. Items 100 and 101 come in the first crate.
	/// </summary>
	public void Init()
	{
		AddHand(100, "Blaster", "A light blaster for the left hand.", ItemType.LEFT_HAND, "BlasterLeft", 210, 150, 40, 20, 5f);
		AddHand(101, "Blaster", "A light blaster for the right hand.", ItemType.RIGHT_HAND, "BlasterRight", 210, 150, 40, 20, 5f);
		AddHand(102, "Zapper", "Hits harder and holds more charge.", ItemType.LEFT_HAND, "ZapperLeft", 212, 500, 60, 25, 8f);
		AddHand(103, "Zapper", "Hits harder and holds more charge.", ItemType.RIGHT_HAND, "ZapperRight", 212, 500, 60, 25, 8f);
		AddArmour(110, "Helmet", "Keeps the bumps off your head.", ItemType.HEAD, "Helmet", 211, 200, 3, 0f, 0f);
		AddArmour(111, "Chest Plate", "Takes the sting out of a blast.", ItemType.TORSO, "ChestPlate", 211, 250, 1, 512f, 0f);
		AddArmour(112, "Gauntlets", "Tough arms for a tough run.", ItemType.ARMS, "Gauntlets", 213, 200, 2, 0f, 512f);
		AddArmour(113, "Greaves", "Armoured legs that keep on running.", ItemType.LEGS, "Greaves", 213, 250, 0, 512f, 512f);
		LockAllItems();
	}

	/// <summary>
	/// Upgrades add 2 power a level; the first level comes with the item.
	/// </summary>
	private void AddHand(int id, string name, string description, ItemType type, string bodyPart, int unlockLevel, int price, int startAmmo, int pickupAmmo, float power)
	{
		HandItem item = new HandItem() { bodyPart = bodyPart, startAmmo = startAmmo, pickupAmmo = pickupAmmo };
		for (int i = 0; i < 4; i++)
		{
			item.upgradeLevels.Add(new HandItemUpgradeLevel() { id = id * 1000 + i, cost = price * i / 2, power = power + i * 2 });
		}
		Setup(item, id, name, description, type, unlockLevel, price);
		handItems.Add(item);
	}

	/// <summary>
	/// bodyPart names the armour mesh and its texture, Armour/bodyPart; x, y place the texture on
	/// the runner's skin, and a higher weight paints over a lower one.
	/// </summary>
	private void AddArmour(int id, string name, string description, ItemType type, string bodyPart, int unlockLevel, int price, int weight, float x, float y)
	{
		ClothingItem item = new ClothingItem() { bodyPart = bodyPart, weight = weight, coords = new Vector2(x, y) };
		for (int i = 0; i < 4; i++)
		{
			item.upgradeLevels.Add(new ArmourItemUpgradeLevel() { id = id * 1000 + i, cost = price * i / 2, healthBonus = 10 * (i + 1), armourBonus = 5 * (i + 1), damageBonus = 0.5f * i });
		}
		Setup(item, id, name, description, type, unlockLevel, price);
		clothingItems.Add(item);
	}

	private void Setup(AttachableItem item, int id, string name, string description, ItemType type, int unlockLevel, int price)
	{
		item.id = id;
		item.name = name;
		item.description = description;
		item.itemType = type;
		item.unlockLevel = unlockLevel;
		item.iconManager = "GearIconManager";
		item.icon = "ICON_" + id;
		item.costs = new ItemCost[] { new ItemCost() { type = ItemCostType.COINS, val = price } };
		item.upgradeLevel = item.upgradeLevels[0];
	}

	private List<AttachableItem> GetAllItems()
	{
		List<AttachableItem> items = new List<AttachableItem>(clothingItems.ToArray());
		items.AddRange(handItems.ToArray());
		return items;
	}

	public void LockAllItems()
	{
		foreach (AttachableItem item in GetAllItems())
		{
			item.isLocked = true;
		}
	}

	/// <summary>
	/// ids holds the owned items, levels and upgrade levels; each item takes its highest owned
	/// upgrade.
	/// </summary>
	public void ApplyUnlockedItems(List<int> ids)
	{
		foreach (AttachableItem item in GetAllItems())
		{
			if (ids.Contains(item.id))
			{
				item.isLocked = false;
			}
			item.ApplyUnlockedUpgrades(ids);
		}
	}

	public ClothingItem GetClothingItemById(int id)
	{
		return clothingItems.Find(item => item.id == id);
	}

	public HandItem GetHandItemById(int id)
	{
		return handItems.Find(item => item.id == id);
	}

	/// <summary>
	/// No backpacks are on sale yet (the gear menu shows them as coming soon), so no id matches.
	/// </summary>
	public BackpackItem GetBackpackItemById(int id)
	{
		return null;
	}

	public List<AttachableItem> GetItems(ItemType type)
	{
		return GetAllItems().FindAll(item => item.itemType == type);
	}

	/// <summary>
	/// Owned items at their last upgrade; each tokensPerMultiplier of them adds to the run's coin
	/// multiplier.
	/// </summary>
	public int GetMaxUpgradedItems()
	{
		return GetAllItems().FindAll(item => !item.isLocked && item.GetNextUpgradeLevel() == null).Count;
	}

	/// <summary>
	/// The still locked items that the bonus chamber after level levelId hands out.
	/// </summary>
	public List<AttachableItem> GetUnlockablesById(int levelId)
	{
		return GetAllItems().FindAll(item => item.unlockLevel == levelId && item.isLocked);
	}

	public void UnequipItemsByType(ItemType type)
	{
		foreach (AttachableItem item in GetItems(type))
		{
			item.isEquipped = false;
		}
	}

	public Texture2D GetTextureByName(string name)
	{
		return Resources.Load(name) as Texture2D;
	}
}
