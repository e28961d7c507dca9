/// <summary>
/// Bonuses an armour upgrade level adds to health, armour and damage.
/// </summary>
public class ArmourItemUpgradeLevel : UpgradeLevel
{
	public int healthBonus;
	public int armourBonus;
	public float damageBonus;
}
