/*
 * Hand item that adds starting and pickup ammo counts and fills itself from a server override
 * record, building hand upgrade levels that carry a power value.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class HandItem : AttachableItem
{
    public int startAmmo;

    public int pickupAmmo;

    /// <summary>
    /// indicates which body part this one fits (if any)
    /// </summary>
    public string bodyPart = string.Empty;

    public HandItem()
    {
    }

    public void Populate(OverrideHandItem overrideItem)
    {
        costs = overrideItem.costs;

        // Zero means the override sets no expiration, so the existing value stays.
        if (overrideItem.expiration != 0)
        {
            expiration = overrideItem.expiration;
        }

        orderWeight = overrideItem.weight;

        name = overrideItem.name;
        description = overrideItem.description;
        startAmmo = overrideItem.startAmmo;
        pickupAmmo = overrideItem.pickupAmmo;
        unlockLevel = overrideItem.unlockLevel;

        upgradeLevels = new List<UpgradeLevel>();

        for (int i = 0; i < overrideItem.upgrades.Length; i++)
        {
            OverrideHandItemUpgradeLevel upgrade = overrideItem.upgrades[i];

            // Ids are id * 1000 + index, so item 12's second level is 12001.
            upgradeLevels.Add(new HandItemUpgradeLevel()
            {
                id = (this.id * 1000) + i,
                cost = upgrade.cost,
                power = upgrade.power
            });
        }

        // Starts at the first level; an override with no upgrades makes this index out of range.
        upgradeLevel = upgradeLevels[0];
    }
}
