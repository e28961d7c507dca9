/*
 * Kills the linked mine with 1000 damage the first time a Player-tagged collider enters the
 * trigger.
 */
using UnityEngine;

public class MineProximityTrigger : MonoBehaviour {

	public Mine mine;
	
	bool hasTriggeredExplosion;
	
	void OnTriggerEnter( Collider other ) {
		
		if( other.gameObject.CompareTag("Player") && !hasTriggeredExplosion ) {
			hasTriggeredExplosion = true;
			mine.TakeDamage(1000);
		}
		
	}
	
}
