/*
 * An armour override's upgrade level, filled from JSON keys named like its fields: its cost and
 * its health, armour and damage bonuses.
 */
using System;

[Serializable]
public class OverrideArmourItemUpgradeLevel : IJSONEntity
{
	public int cost;
	public int healthBonus;
	public int armourBonus;
	public float damageBonus;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("cost", ref cost);
		json.Get("healthBonus", ref healthBonus);
		json.Get("armourBonus", ref armourBonus);
		json.Get("damageBonus", ref damageBonus);
	}
}
