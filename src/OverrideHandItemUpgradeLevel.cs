/*
 * A hand item override's upgrade level read from JSON: cost and power.
 */
using System;

[Serializable]
public class OverrideHandItemUpgradeLevel : IJSONEntity
{
	public int cost;
	public float power;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("cost", ref cost);
		json.Get("power", ref power);
	}
}
