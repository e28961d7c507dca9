using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class: CustomisableItem
/// Description: extend to create a customisable object
/// </summary>
public class CustomisableItem
{
	/// <summary>
	/// The unique identifier for this WearableItem
	/// </summary>
	public int id;

	public string icon = string.Empty;
	public string iconManager = string.Empty;

	/// <summary>
	/// the name of this item
	/// </summary>
	public string name;

	/// <summary>
	/// a brief description about this item
	/// </summary>
	public string description;

    /// <summary>
    /// Populate overwrites this only when the override gives a non-zero value.
    /// </summary>
    public int expiration = -5;

	/// <summary>
	/// the order in which we sort these items in the shop - can be overriden by weird server behaviors
	/// </summary>
	public int orderWeight;

    /// <summary>
    /// the cost of acquiring this item
    /// </summary>
    public ItemCost[] costs;

    /// <summary>
    /// <para>whether or not a character is wearing this item</para>
    /// <para>shouldn't need to be editable, but just in case we need some kind of cache behaviour...</para>
    /// </summary>
    [HideInInspector]
    public bool isEquipped;

    [HideInInspector]
    public bool isLocked = false;

    public int unlockLevel;

    public UpgradeLevel upgradeLevel;

    public List<UpgradeLevel> upgradeLevels = new List<UpgradeLevel>();

    /// <summary>
    /// Returns null both when the current level is the last one and when it is not found in the
    /// list. Throws if upgradeLevel is null.
    /// </summary>
    public UpgradeLevel GetNextUpgradeLevel()
    {
        for (int i = 0; i < upgradeLevels.Count; i++)
        {
            if (upgradeLevel.id == upgradeLevels[i].id)
            {
                if (i < upgradeLevels.Count - 1)
                {
                    return upgradeLevels[i + 1];
                }
                else
                {
                    return null;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Walks from the highest level down, so the highest unlocked id wins. If none match, the
    /// current level is kept.
    /// </summary>
    public void ApplyUnlockedUpgrades(List<int> unlockedIds)
    {
        for (int i = upgradeLevels.Count - 1; i >= 0; i--)
        {
            if (unlockedIds.Contains(upgradeLevels[i].id))
            {
                upgradeLevel = upgradeLevels[i];
                break;
            }
        }
    }

    /// <summary>
    /// With no level set, this takes the first entry and throws if the list is empty. At the top
    /// level it does nothing.
    /// </summary>
    public void Upgrade()
    {
        if (upgradeLevel == null)
        {
            upgradeLevel = upgradeLevels[0];
        }
        else
        {
            UpgradeLevel nextLevel = GetNextUpgradeLevel();

            if (nextLevel != null)
            {
                upgradeLevel = nextLevel;
            }
        }
    }


    public int GetHealthBonus()
    {
        if (this is ClothingItem)
        {
            // The result of the as cast is not checked, so a null or non-armour level throws here.
            return (this.upgradeLevel as ArmourItemUpgradeLevel).healthBonus;
        }

        return 0;
    }

    public int GetArmourBonus()
    {
        if (this is ClothingItem)
        {
            return (this.upgradeLevel as ArmourItemUpgradeLevel).armourBonus;
        }

        return 0;
    }

    public float GetDamageBonus()
    {
        if (this is ClothingItem)
        {
            return (this.upgradeLevel as ArmourItemUpgradeLevel).damageBonus;
        }

        return 0;
    }

    public float GetPowerBonus()
    {
        if (this is HandItem)
        {
            // The cast is unchecked, so a null or non-hand level throws here.
            return (this.upgradeLevel as HandItemUpgradeLevel).power;
        }

        return 0;
    }
}
