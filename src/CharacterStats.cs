/*
 * Holds a character's current health, armour and damage bonuses plus a second prospective set, and
 * broadcasts an OnUpdateStats message carrying this instance whenever either set changes or the
 * prospective set is reset.
 */
using UnityEngine;

public class CharacterStats
{
    public int healthBonus;

    public int armourBonus;

    public float damageBonus;

    /// <summary>
    /// -1 is the value ResetProspective restores, so it marks the prospective set as empty rather
    /// than holding a real bonus.
    /// </summary>
    public int prospectiveHealthBonus = -1;

    public int prospectiveArmourBonus = -1;

    public float prospectiveDamageBonus = -1;

    public void Update(int healthBonus, int armourBonus, float damageBonus)
    {
        this.healthBonus = healthBonus;
        this.armourBonus = armourBonus;
        this.damageBonus = damageBonus;

        OnUpdated();
    }

    public void UpdateProspective(int healthBonus, int armourBonus, float damageBonus)
    {
        this.prospectiveHealthBonus = healthBonus;
        this.prospectiveArmourBonus = armourBonus;
        this.prospectiveDamageBonus = damageBonus;

        OnUpdated();
    }

    public void ResetProspective()
    {
        prospectiveHealthBonus = -1;
        prospectiveArmourBonus = -1;
        prospectiveDamageBonus = -1;

        OnUpdated();
    }

    private void OnUpdated()
    {
        Messenger<CharacterStats>.postMessage(GameMessageType.OnUpdateStats, this);
    }
}
