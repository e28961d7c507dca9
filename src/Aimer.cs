/*
 * Holds a weapon reference; SetWeapon is an empty override hook.
 */
using UnityEngine;

public class Aimer : MonoBehaviour
{
	public CharacterWeapon weapon;

	public virtual void SetWeapon(CharacterWeapon weapon) {
		
	}
}
