/*
 * Bobbing ammo pickup. Its icon spins and its shadow shows on any collision. Collecting it posts
 * OnPlayerGainAmmo with amount, spawns an explosion one unit above the icon and removes the
 * object.
 */
using System;


using UnityEngine;
using Random = UnityEngine.Random;

public class GrenadePickup : Collectable
{
	public int amount;
	public GameObject icon;
	public GameObject shadow;
	public GameObject explosionPrefab;

	void Start()
	{	
		shadow.SetActive(false);	

		transform.RotateAroundLocal(Vector3.up, Random.Range(0, 360));

		var pos = icon.transform.localPosition;
		pos.z += 0.3f;
		iTween.MoveTo(icon, iTween.Hash(
			"time", 1f,
			"position", pos,
			"islocal", true, 
			"easetype", iTween.EaseType.easeInOutSine,
			"looptype", iTween.LoopType.pingPong));
		pos.z -= Random.Range(0f, 0.3f);
		icon.transform.localPosition = pos;
	}


	void OnCollisionEnter ()
	{
		shadow.SetActive(true);	
	}	

	void Update()
	{
		icon.transform.RotateAround(Vector3.up, 3f * Time.deltaTime);
	}

	override public void Collect()
	{
		// The collider is disabled first so no further collisions reach this object while it is
		// removed.
		gameObject.collider.enabled = false;
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainAmmo, amount);
		Instantiate(explosionPrefab, icon.transform.position + Vector3.up, Quaternion.identity);

		Spawner2.Destroy2(gameObject);
	} 
}
