using System;

/// <summary>
/// A settings entry that replaces a hand item's prices, texts, unlock level, ammo and upgrades
/// (HandItem.Populate); itemId picks the item.
/// </summary>
[Serializable]
public class OverrideHandItem : IJSONEntity
{
	public int itemId;
	public ItemCost[] costs;
	public int expiration;
	public int weight;
	public string name;
	public string description;
	public int unlockLevel;
	public int startAmmo;
	public int pickupAmmo;
	public OverrideHandItemUpgradeLevel[] upgrades;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("itemId", ref itemId);
		costs = json.Get("costs", typeof(ItemCost)) as ItemCost[];
		json.Get("expiration", ref expiration);
		json.Get("weight", ref weight);
		json.Get("name", ref name);
		json.Get("description", ref description);
		json.Get("unlockLevel", ref unlockLevel);
		json.Get("startAmmo", ref startAmmo);
		json.Get("pickupAmmo", ref pickupAmmo);
		upgrades = json.Get("upgrades", typeof(OverrideHandItemUpgradeLevel)) as OverrideHandItemUpgradeLevel[];
	}
}
