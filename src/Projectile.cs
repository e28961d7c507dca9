/*
 * Base for projectiles: holds a strength multiplier set by spawners, and Detonate spawns the
 * explosion and releases the object through Spawner2.Destroy2.
 */
using UnityEngine;

[RequireComponent( typeof(Collider) )]
public class Projectile : MonoBehaviour {

	public GameObject explosionPrefab;

    protected float strength = 1f;

    public void SetStrength(float strength) {
        this.strength = strength;
    }
	
    protected virtual void Detonate() {
		Instantiate( explosionPrefab,transform.position,Quaternion.identity );
		Spawner2.Destroy2( this.gameObject );
    }
	
}
