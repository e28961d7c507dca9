/*
 * A backpack whose activation coroutine waits duration seconds, then calls Deactivate.
 */
using UnityEngine;
using System.Collections;

public class AutoTurretPack : Backpack
{
	public GameObject turret;

	void Start() {
	
	}

	protected override IEnumerator Activate2() {
		yield return new WaitForSeconds(duration);
		Deactivate();
	}
}
