/*
 * Hides flames at Start, shows them on activation, then calls Deactivate after duration seconds.
 */
using UnityEngine;
using System.Collections;

public class Jetpack : Backpack {
	public GameObject flames;

	void Start() {
		flames.SetActive(false);
	}

	protected override IEnumerator Activate2() {
		flames.SetActive(true);
		yield return new WaitForSeconds(duration);
		Deactivate();
	}
}
