/*
 * Overrides CharacterGun's Start, Update, OnStart and OnStop with empty bodies, so nothing runs.
 */
using UnityEngine;

public class CharacterGunEmpty : CharacterGun {

	protected override void Start() {

	}

	public override void Update() {

	}

	public override void OnStart(int mode) {
	}
	
	public override void OnStop(int mode) {

	}

	void LateUpdate() {

	}
}
