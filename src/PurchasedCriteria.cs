using UnityEngine;

/// <summary>
/// Met once the player has bought something in the store.
/// </summary>
public class PurchasedCriteria : ICriteria
{
	public void Call()
	{
	}

	public bool IsMet()
	{
		return PlayerPrefs.GetInt("GB_PurchaseCount", 0) > 0;
	}

	public void PopulateFromJSON(JSONWrapper json)
	{
	}
}
