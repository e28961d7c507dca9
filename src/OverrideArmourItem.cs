using System;

/// <summary>
/// A settings entry that replaces an armour item's prices, texts, unlock level and upgrades
/// (ClothingItem.Populate); itemId picks the item.
/// </summary>
[Serializable]
public class OverrideArmourItem : IJSONEntity
{
	public int itemId;
	public ItemCost[] costs;
	public int expiration;
	public int weight;
	public string name;
	public string description;
	public int unlockLevel;
	public OverrideArmourItemUpgradeLevel[] upgrades;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("itemId", ref itemId);
		costs = json.Get("costs", typeof(ItemCost)) as ItemCost[];
		json.Get("expiration", ref expiration);
		json.Get("weight", ref weight);
		json.Get("name", ref name);
		json.Get("description", ref description);
		json.Get("unlockLevel", ref unlockLevel);
		upgrades = json.Get("upgrades", typeof(OverrideArmourItemUpgradeLevel)) as OverrideArmourItemUpgradeLevel[];
	}
}
