/*
 * Destructible crate. When it dies, it spawns an explosion and disables its collider. After 0.05
 * seconds it posts OnGenerateStuff with health items at its aim spot.
 */
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Crate : Target
{
	public GameObject explosionPrefab;
	protected override void OnDie()
	{
		Debug.Log("Crate.OnDie");
		base.OnDie();
		Explode();
	}

    protected override void Explode()
    {
		Spawner2.Spawn(explosionPrefab, transform.position, Quaternion.identity);       
        gameObject.collider.enabled = false;			
		StartCoroutine(Detonate());
    }

	void Update()
	{
		transform.RotateAroundLocal(Vector3.up, 3f * Time.deltaTime);
	}

	public IEnumerator Detonate()
	{
		yield return new WaitForSeconds(0.05f);

		var items = new List<StuffGenerationItem>();

		items.Add(new StuffGenerationItem { type = StuffGenerationItemType.HEALTH, weight = 1 });

		// Random.Range with ints excludes the upper bound 3, so one or two items are requested.
		Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, aimSpot.transform.position, 
		new StuffGenerator { items = items, amount = Random.Range(1, 3), section = section } );
	}
}
