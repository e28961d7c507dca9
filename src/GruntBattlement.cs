/*
 * Runs a wall-mounted enemy that shows one body, rifle or grenade, picked by the type field. It
 * activates when the runner is less than 80 units past it in z, then aims that body at the runner
 * each frame. Update fires whenever nextFireTime has passed. Each fire path sets the next time
 * itself, so only one shot starts per window. Grenades are parented to the launch point for a
 * short wind-up, then thrown with a force that grows with distance. Rifle shots hit by raycast,
 * not by the bullet object. Death swaps in the matching dead body and requests a star drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GruntBattlement : Target {
	
	public GameObject mainRifleBody;
	public GameObject mainGrenadeBody;
	
	public GameObject deadRifleBody;
	public GameObject deadGrenadeBody;
	
	bool isActivated;
	public float grenadeFireDelay = 1f;
	public float gunFireDelay = 0.7f;
	
	/// <summary>
	/// Chosen in Start; Update and OnDie branch on it, so it must match mainBody.
	/// </summary>
	private GruntBattlementType type;
	private GameObject mainBody;
	
	public GameObject grenadePrefab;
	public Transform grenadeStartLoc;
	private float nextFireTime;
	private Grenade currentGrenade;
	
	public GameObject bulletPrefab;
	public Transform gunhole;
	public GameObject muzzleFlash;
	
	public Collider mainCollider;
	
	
	public GameObject explosionPrefab;
	
	private int runnerLayerMask;
	
	void Start() {
		
		// Layers 11 and 12 are set and then inverted, so the rifle raycast tests every layer
		// except those two.
		runnerLayerMask = 1 << 11 | 1 << 12;
		runnerLayerMask = ~runnerLayerMask;
		
		mainRifleBody.SetActive( false );
		mainGrenadeBody.SetActive( false );
		
		deadRifleBody.SetActive( false );
		deadGrenadeBody.SetActive( false );
		
		
		type = (Random.value < 0.5)? GruntBattlementType.RIFLE : GruntBattlementType.GRENADE;
		type = GruntBattlementType.GRENADE;
		
		switch( type ) {
			
			case GruntBattlementType.RIFLE:
			mainBody = mainRifleBody;
			break;
			
			case GruntBattlementType.GRENADE:
			mainBody = mainGrenadeBody;
			break;			
		}
		
		// Only the body chosen by type is shown; Start hid all four first.
		mainBody.SetActive( true );
	}
	
	public override void Activate() {
		
		if(!isActivated) {
			nextFireTime = Time.time + UnityEngine.Random.Range(0f,.3f);
			isActivated = true;
		}
		
		
		
	}
	
	public override void Deactivate() {
		isActivated = false;
	}
	
	void Update() {
		
		if( !isDead ) {
			
			if( isActivated ) {
				
				if( type == GruntBattlementType.GRENADE ) {
					// The grenade body aims 4 units ahead of the head along the runner's forward,
					// leading a target that is moving.
					mainBody.transform.LookAt( runner.head.transform.position + runner.transform.forward * 4 );
					
					// CreateGrenade sets nextFireTime before its first yield, so this check does
					// not start a second grenade in the next frame.
					if( Time.time > nextFireTime ) {
						StartCoroutine( CreateGrenade() );
					}
					
				} else {
					mainBody.transform.LookAt( runner.head.transform.position );
					
					if( Time.time > nextFireTime ) {
						CreateBullet();
					}
				}
				
			} else {
				
				float dist = transform.position.z - runner.transform.position.z;
				
				if( dist > -80f ) {
					Activate();
				}
			}
			
		}
		
	}
	
	IEnumerator CreateGrenade() {
		
		currentGrenade = Spawner2.Spawn( grenadePrefab , grenadeStartLoc.position , Quaternion.identity ).GetComponent<Grenade>();
		currentGrenade.SetStrength(strength);
		
		// Parenting keeps the grenade at the launch point and turning with it during the 0.2 s
		// wind-up.
		currentGrenade.transform.parent = grenadeStartLoc;
		currentGrenade.transform.localPosition = Vector3.zero;
		currentGrenade.transform.localRotation = Quaternion.identity;
		
		// Gives a grenade every grenadeFireDelay seconds plus up to 0.3 s of random delay.
		nextFireTime = Time.time + Random.Range(0f,.3f) + this.grenadeFireDelay;
		
		yield return new WaitForSeconds(0.2f);
		
		mainBody.animation.Play();
		
		ReleaseGrenade();
		
	}
	
	void ReleaseGrenade() {
		
		currentGrenade.Activate();
		
		currentGrenade.transform.parent = null;
		// Forward force is distance times 30 plus a fixed upward 150. At 20 units that is 600
		// forward and 150 up, so farther targets get harder throws.
		currentGrenade.rigidbody.AddForce( (mainBody.transform.forward * Vector3.Distance(runner.transform.position,transform.position)  * 30) + ( mainBody.transform.up * 150 ));
		
		currentGrenade = null;
		
	}
	
	void CreateBullet() {
		
		GameObject newBullet = Spawner2.Spawn( bulletPrefab , gunhole.position , Quaternion.LookRotation(mainBody.transform.forward) );
		SimpleBullet script = newBullet.GetComponent<SimpleBullet>();
		
		muzzleFlash.SetActive(true);
		StartCoroutine(HideMuzzle());
		
		
		RaycastHit hit;
		
		// Hit detection happens here, up to 1000 units; the spawned bullet only plays the visual.
		if( Physics.Raycast( gunhole.position, this.mainBody.transform.forward , out hit, 1000f, runnerLayerMask ) ) {
			
			if( hit.collider.gameObject.CompareTag("Player") ) {
				// Only a collider tagged Player takes damage, a fixed 3 of bullet type.
				Messenger<CharacterDamageType,float>.postMessage( GameMessageType.OnPlayerDamage, CharacterDamageType.BULLET, 3 );
			} 
			
			// Tells the bullet how far to travel so its visual stops at the hit point; on a miss
			// it keeps its own value.
			script.dist = Vector3.Distance(hit.point,gunhole.position);
		} 
		
		// Rifle fire uses a fixed delay with no random spread.
		nextFireTime = Time.time + gunFireDelay;
		
		if (audio != null) audio.Play();
		
	}
	
	IEnumerator HideMuzzle() {
		yield return new WaitForSeconds(0.06f);
		muzzleFlash.SetActive(false);
	}
	
	
	/// <summary>
	/// The dead body shown must match type, because mainBody is hidden and its collider turned off.
	/// </summary>
	protected override void OnDie() {
		
		base.OnDie();
		Explode();
		isActivated = false;
		
		mainBody.SetActive( false );
		
		switch( type ) {
			
			case GruntBattlementType.RIFLE:
			deadRifleBody.SetActive( true );
			break;
			
			case GruntBattlementType.GRENADE:
			deadGrenadeBody.SetActive( true );
			break;			
		}
		
		mainCollider.enabled = false;
	}
	
	protected override void Explode() {
		
		Spawner2.Spawn( explosionPrefab, transform.position, Quaternion.identity );
		
		List<StuffGenerationItem> items = new List<StuffGenerationItem>();
		List<StuffGenerationItem> defItems = new List<StuffGenerationItem>();

		defItems.Add( new StuffGenerationItem() { type = StuffGenerationItemType.STAR, weight = 1 });

        // Random.Range(10, 14) on ints gives 10 to 13 stars.
        Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, this.aimSpot.transform.position, new StuffGenerator() { items = items, defItems = defItems, amount = Random.Range(10, 14), section = this.section });
	}
	
}
