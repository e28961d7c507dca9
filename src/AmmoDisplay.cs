/*
 * Shows a weapon's ammo count on a label, with a red background once ammo runs out and a white one
 * when it returns. SetWeapon and the enable hooks keep the display subscribed to the current
 * weapon's onUpdateAmmo only while it is enabled and active.
 */
using UnityEngine;

public class AmmoDisplay : MonoBehaviour
{
	public GeekSprite background;
	public GeekSpriteReference whiteBG;
	public GeekSpriteReference redBG;
	public tk2dTextMesh amountLabel;
	public CharacterWeapon weapon;
	
	private bool isAnyAmmo;

	public AmmoDisplay()
	{
	}

	public void SetWeapon(CharacterWeapon weapon)
	{
		if (this.weapon != null)
			this.weapon.onUpdateAmmo -= HandleWeapononUpdateAmmo;
		this.weapon = weapon;
		// A disabled display skips subscribing here because OnEnable subscribes later. The call
		// below still shows the current count at once.
		if (enabled && gameObject.activeInHierarchy)
			weapon.onUpdateAmmo += HandleWeapononUpdateAmmo;
		HandleWeapononUpdateAmmo(weapon.GetAmmo());
	}

	void HandleWeapononUpdateAmmo(int ammo)
	{
		// The sprite swaps only when the count moves between some ammo and none, which isAnyAmmo
		// tracks. It starts false, so a first count of 0 keeps the current background.
		if (ammo <= 0) {
			if (isAnyAmmo) {
				background.SwapSprite(redBG);
			}
		} else if (!isAnyAmmo) {
			background.SwapSprite(whiteBG);
		}
		
		isAnyAmmo = ammo > 0;
		
		amountLabel.text = ammo.ToString();
		amountLabel.Commit();
	}

	void OnEnable()
	{
		// Skips subscribing when no weapon is set yet; SetWeapon subscribes a display that is
		// already enabled.
		if (weapon != null)
			weapon.onUpdateAmmo += HandleWeapononUpdateAmmo;
	}

	void OnDisable()
	{
		if (weapon != null)
			weapon.onUpdateAmmo -= HandleWeapononUpdateAmmo;
	}
}
