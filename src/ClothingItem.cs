/*
 * Turns a server override record into a clothing item by copying its costs, texts and unlock level
 * and rebuilding the upgrade levels as armour levels whose ids derive from this item's id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ClothingItem : WearableItem
{
    /// <summary>
    /// indicates which body this piece is meant to wear (if any)
    /// cannot be used for appending skins - use HandItem instead!
    /// </summary>
    public string bodyPart = string.Empty;

    public ClothingItem()
    {
    }

    public void Populate(OverrideArmourItem overrideItem)
    {
        costs = overrideItem.costs;

        // A zero expiration leaves the current value (default -5) in place.
        if (overrideItem.expiration != 0)
        {
            expiration = overrideItem.expiration;
        }

        orderWeight = overrideItem.weight;

        name = overrideItem.name;
        description = overrideItem.description;
        unlockLevel = overrideItem.unlockLevel;

        upgradeLevels = new List<UpgradeLevel>();

        for(int i = 0; i < overrideItem.upgrades.Length; i++)
        {
            OverrideArmourItemUpgradeLevel upgrade = overrideItem.upgrades[i];

            // Each level id is id * 1000 + index, so item 7's third upgrade gets 7002; id must be
            // set before calling.
            upgradeLevels.Add(new ArmourItemUpgradeLevel() 
            {
                id = (this.id * 1000) + i,
                cost = upgrade.cost,
                healthBonus = upgrade.healthBonus,
                armourBonus = upgrade.armourBonus,
                damageBonus = upgrade.damageBonus
            });
        }

        upgradeLevel = upgradeLevels[0];
    }
}
