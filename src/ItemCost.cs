/*
 * A cost read from JSON: its type, defaulting to COINS, and its value val.
 */
using System;

[Serializable]
public class ItemCost : IJSONEntity
{
	public ItemCostType type;
	public int val;

	public void PopulateFromJSON(JSONWrapper json)
	{
		type = json.GetEnum<ItemCostType>("type", ItemCostType.COINS);
		json.Get("val", ref val);
	}
}
