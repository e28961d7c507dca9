/*
 * Spinning, bobbing coin pickup. When collected, it posts OnPlayerGainCoin with coinValue, spawns
 * an explosion and removes itself.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class Coin : Collectable
{
	public int coinValue = 1;
	public GameObject coin;
	public GameObject shadow;
	public GameObject explosionPrefab;

	void Start()
	{
		shadow.SetActive(false);

		transform.RotateAroundLocal(Vector3.up, Random.Range(0, 360));

		var pos = coin.transform.localPosition;
		pos.z += 0.3f;
		iTween.MoveTo(coin, iTween.Hash(
				"time", 1f,
				"position", pos,
				"islocal", true, 
				"easetype", iTween.EaseType.easeInOutSine,
				"looptype", iTween.LoopType.pingPong));
		// Places the coin at a random height between its start and the bob target: a start z of
		// 1.0 gives a target of 1.3 and a placement between 1.0 and 1.3.
		pos.z -= Random.Range(0f, 0.3f);
		coin.transform.localPosition = pos;
	}

	void OnEnable()
	{
	    // Collect turns the collider off, so enabling the object again turns it back on.
	    gameObject.collider.enabled = true;
		shadow.SetActive(false);
	}

	void Update()
	{
		transform.RotateAroundLocal(Vector3.up, 3f * Time.deltaTime);
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.collider.CompareTag("CanyonSection")) {	
			shadow.SetActive(true);				
		}
	}	

	override public void Collect()
	{
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainCoin, coinValue);
	    gameObject.collider.enabled = false;
		Spawner2.Spawn(explosionPrefab, coin.transform.position, Quaternion.identity);		
        Spawner2.Destroy2(gameObject);
	}	
}
