using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under prefKey; reads give defaultValue until one is stored.
/// </summary>
public class DefaultedPlayerPrefInt
{
	private readonly string prefKey;
	private readonly int defaultValue;

	public DefaultedPlayerPrefInt(string prefKey, int defaultValue)
	{
		this.prefKey = prefKey;
		this.defaultValue = defaultValue;
	}

	public int current
	{
		get { return PlayerPrefs.GetInt(prefKey, defaultValue); }
		set { PlayerPrefs.SetInt(prefKey, value); }
	}
}
