/*
 * Aim control that fires the current weapon when the circle is pressed and shows a gun or grenade
 * icon for it. OnEnable and OnDisable subscribe and unsubscribe the circle's input events. On
 * release, the nipple returns to the local position recorded in Start.
 */
using UnityEngine;

public class GunAimerWithNipple : Aimer
{
	public InputElement circle;
	public GameObject nipple;
	public bool isFiring = false;
	private Vector3 nippleStartingPos, nippleStartingWorldPos;
	public Camera uiCam;

	public GeekSprite bg;
	public GeekSprite icon;

	public GeekSpriteReference gunIcon;
	public GeekSpriteReference grenadeIcon;

	void Start ()
	{
		nippleStartingPos = nipple.transform.localPosition;
	}
	
	private void OnEnable() {
		circle.inputAction += OnInputAction;
	}

	private void OnDisable() {
		circle.inputAction -= OnInputAction;
	}

	/// <summary>
	/// Weapons that are neither guns nor grenades leave the icon as it was.
	/// </summary>
	public override void SetWeapon(CharacterWeapon weapon)
	{
		this.weapon = weapon;
		if (weapon is CharacterGun) {
			icon.SwapSprite(gunIcon);
		} else if (weapon is CharacterGrenade) {
			icon.SwapSprite(grenadeIcon);
		}
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input) {
		if (action == InputElement.InputAction.DOWN) {
			// The weapon is started only on DOWN, with argument 1. MOVE only moves the nipple.
			this.weapon.OnStart(1);
			UpdateNipple();
		} else if (action == InputElement.InputAction.MOVE) {
			UpdateNipple();
		} else if (action == InputElement.InputAction.UP) {
			ResetNipple();
		}
	}
	
	private void ResetNipple() {
		nipple.transform.localPosition = nippleStartingPos;
	}
	
	private void UpdateNipple() {
	}

}
