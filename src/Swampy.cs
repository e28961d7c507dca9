/*
 * An enemy that activates once the runner is in range, keeps facing the runner, and fires
 * projectiles either singly or in bursts by chance. Update drives the timing through nextFireTime,
 * which each Fire call advances. On death it explodes, hides its parts and scatters stars.
 */
using UnityEngine;
using System.Collections;

public class Swampy : Target
{
	public Transform mainBody;
	public GameObject prePulsar;
	public GameObject projectile;

	public GameObject explosionPrefab;
	public float fireDelay = 10f;
	float nextFireTime;
	
	bool isActivated;
	
	public Collider monkeyCollider;
	
	int burstCountLeft;
	
	public override void Init(Character runner, CanyonSection section, float strength, float fireRate, float burstFreq, float burstSpeed, int burstAmount, string burstType) {
		base.Init(runner, section, strength, fireRate, burstFreq, burstSpeed, burstAmount, burstType);
		
		// Health becomes 1.6 times the base value, so 100 becomes 160, and starts full.
		maxHealth *= 1.6f;
		health = maxHealth;
	}

	public override void Activate() {
		// Repeated calls while active keep the first schedule.
		if(!isActivated) {
			nextFireTime = Time.time + Random.Range (0f, 0.3f);
			isActivated = true;
		}
	}
	
	public override void Deactivate() {
		isActivated = false;
	}

	void Update(){
		if(isDead){
			return;	
		}
		
		mainBody.LookAt(runner.transform);
		
		if(isActivated){
			if(Time.time>nextFireTime){
				StartCoroutine(Fire());
			}
		}else{
			// Activates once its z is less than 80 units behind the runner, or anywhere ahead:
			// runner z 100 and own z 30 give -70.
			var diff = transform.position.z - runner.transform.position.z;
			
			if (diff > -80) {
				Activate();
			}
		}
	}
	
	/// <summary>
	/// Sets nextFireTime before its first yield, and StartCoroutine runs up to that point at once,
	/// so Update does not start another shot in the same frame.
	/// </summary>
	IEnumerator Fire(){
		
		if(burstCountLeft == 0){
			var isStartBurst = false;
			
			if(Random.Range(0f, 1f) < burstFreq){
				isStartBurst = true;	
			}
			
			Debug.Log ("---isStartBurst:"+isStartBurst);
			
			// With burstAmount 3, the first shot leaves 2, the next leaves 1, and the third
			// reaches 0 and waits fireRate, so three shots go out burstSpeed apart.
			if(isStartBurst){
				burstCountLeft = burstAmount - 1;
				
				nextFireTime = Time.time + burstSpeed;
			}else{
				nextFireTime = Time.time + Random.Range(0f,0.3f) + fireRate;	
			}
		}else{
			burstCountLeft --;
			
			if(burstCountLeft == 0){
				nextFireTime = Time.time + Random.Range(0f,0.3f) + fireRate;	
			}else{
				nextFireTime = Time.time + burstSpeed;
			}
		}
		
		float zDiff = runner.transform.position.z - transform.position.z;
		// No shot goes out once the runner is behind it in z, though the next shot is already
		// scheduled.
		if(zDiff < 0) {
			yield break;
		}
		
		var newProjectile = Spawner2.Spawn(projectile, prePulsar.transform.position, prePulsar.transform.rotation);
		newProjectile.GetComponent<ProjectilePulsarOrange>().SetStrength(strength);
		
		var diff = runner.transform.position - prePulsar.transform.position;
		diff.x *= Random.Range(0.8f, 1.2f);
		// Aims ahead of the runner's head by one eighth of the distance, and the x jitter changes
		// that distance.
		newProjectile.transform.LookAt(runner.head.position+runner.transform.forward*diff.magnitude/8);
			
		newProjectile.GetComponent<ProjectilePulsarOrange>().Activate(Vector3.Distance(runner.transform.position, prePulsar.transform.position) * Random.Range(0.9f, 1.1f));
		 
		prePulsar.SetActive(false);
		
		// The pre-fire object stays hidden for 0.25 seconds and returns only if still active, so
		// death or Deactivate keeps it hidden.
		yield return new WaitForSeconds(0.25f);
		
		if(isActivated){
			prePulsar.SetActive(true);
		}
	}
	
	protected override void OnDie()
	{
		base.OnDie();

		Explode();
		
		isActivated = false;
		prePulsar.SetActive(false);
		
		monkeyCollider.enabled = false;
		mainBody.gameObject.SetActive(false);
	}
    
	protected override void Explode() {		 
		Spawner2.Spawn(explosionPrefab, transform.position, Quaternion.identity);
		
		var items = new System.Collections.Generic.List<StuffGenerationItem>();			
		var defItems = new System.Collections.Generic.List<StuffGenerationItem>();	
		
		defItems.Add(new StuffGenerationItem() { type = StuffGenerationItemType.STAR, weight = 1 });
		
		// Sends an empty item list with stars as the default; Random.Range with ints excludes its
		// maximum, so the amount is 7 to 9.
		Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, aimSpot.transform.position, new StuffGenerator() {
			items = items,
			defItems = defItems,
			amount = Random.Range(7, 10),
			section = section
		});
    }
}
