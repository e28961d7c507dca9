/*
 * Tracks a weapon's ammo and raises onUpdateAmmo after each change. InitAmmo sets the start and
 * pickup amounts, while Fire and AddActualAmmo are the protected paths subclasses use to spend or
 * add ammo.
 */
using UnityEngine;

public class CharacterWeapon : MonoBehaviour
{
	public delegate void UpdateAmmo(int ammo);
	public event UpdateAmmo onUpdateAmmo;

	[HideInInspector]
	public bool isFiring = false;

	[HideInInspector]
	public Vector2 aimOffset = Vector2.zero;

	public GameObject[] pairObjs;
	
	protected int ammo;
	protected float powerBonus;
	protected int startAmmo;
	protected int pickupAmmo;

	public virtual void OnStart(int mode) {

	}

	public virtual void OnStop(int mode) {

	}

	public virtual void OnActivate() {
	
	}
	
	public virtual void OnEquip() {

	}

	public void SetPower(float powerBonus) {
		this.powerBonus = powerBonus;
	}

	public void InitAmmo(int startAmmo, int pickupAmmo) {
		this.startAmmo = startAmmo;
		this.pickupAmmo = pickupAmmo;
		ammo = startAmmo;
	}

	/// <summary>
	/// Only raises the count and never lowers it: with startAmmo 10, ammo 4 becomes 10, while ammo
	/// 15 stays 15 and no event fires.
	/// </summary>
	public void ResetToStartAmmo() {
		if (ammo < startAmmo) {
			ammo = startAmmo;
			OnAmmoUpdated();
		}
	}
	
	public virtual void AddAmmo(int multiplier) {
	}

	protected virtual void AddActualAmmo(int amount) {
		ammo += amount;
		OnAmmoUpdated();
	}

	public int GetAmmo() {
		return ammo;
	}

	/// <summary>
	/// With ammo 1 and amount 3 the count drops to -2, and the out-of-ammo message posts only when
	/// ammo lands exactly on zero.
	/// </summary>
	protected void Fire(int amount) {
		if (ammo > 0) {
			ammo -= amount;
			OnAmmoUpdated();

			if (ammo == 0) {
				Messenger<InGameMessageConfig>.postMessage(GameMessageType.OnShowMessage, 
					new InGameMessageConfig() {
						message = "OUT OF AMMO!",
						col1 = new Color(0.7f, 0f, 0f),
						col2 = new Color(1f, 0f, 0f)
				});
			}
		}
	}
	
	protected virtual void OnAmmoUpdated() {
		if (onUpdateAmmo != null) {
			onUpdateAmmo(ammo);
		}
	}
}
