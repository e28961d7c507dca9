/*
 * Runs a lobbed projectile that moves forward each frame while its rise, set from the launch
 * distance, shrinks under gravity. Any trigger contact pushes the player with a force scaled by
 * strength and then detonates the projectile.
 */
using UnityEngine;

public class ProjectilePulsarOrange : Projectile {
	
	
	[SerializeField]
	private float speed;
	private float yEnergy;
	private float gravity = -0.23f;
	
	void Start() {
		
		
	}
	
	public void Activate(float distance) {
		
		// A distance of 350 gives a rise of 1 unit per frame, which gravity then lowers by 0.23
		// each second.
		yEnergy = distance / 350;
		
	}
	
	void OnTriggerEnter( Collider collider ) {
		
		
		Messenger<CharacterImpact>.postMessage( GameMessageType.OnPlayerForce, new CharacterImpact() {
			location = this.transform.position,
			direction = Vector3.zero,
			presetImpact = -1f,
			maxImpact = 25 * strength,     
			impactFalloff = 7f,
			damageMult = 1.5f
		});
		
		
		Detonate();
	}
	
	void Update() {
		
		yEnergy += gravity * Time.deltaTime;
		
		Vector3 pos = transform.position;
		pos += transform.forward * speed * Time.deltaTime;
		pos.y += yEnergy;
		
		transform.position = pos;
	}
	
}
