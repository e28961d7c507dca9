using System;

/// <summary>
/// An item worn on the runner: armour, a hand weapon or a backpack.
/// </summary>
[Serializable]
public class AttachableItem : CustomisableItem
{
	public ItemType itemType;
}
