/*
 * Activates pairObj when this object is enabled and deactivates it when disabled.
 */
using UnityEngine;

public class WeaponObj : MonoBehaviour {

	public GameObject pairObj;

	void OnEnable () {
	pairObj.SetActive (true);
	}
	
	void OnDisable () {
		if (pairObj != null) {
			pairObj.SetActive (false);
		}
	}
}
