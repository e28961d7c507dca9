/// <summary>
/// A thrown weapon; the aimer shows the grenade icon for it.
/// </summary>
public class CharacterGrenade : CharacterWeapon
{
}
