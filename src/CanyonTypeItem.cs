using System;

/// <summary>
/// A canyon theme: its levels, and the Resources folder of its textures (Canyon1, Canyon2...).
/// It is an item so that the canyon menu can list, price and unlock it.
/// </summary>
[Serializable]
public class CanyonTypeItem : CustomisableItem
{
	public string folder;
	public CanyonLevelItem[] levels;
}
