/*
 * A potion pickup that bobs its icon along local y and spins it about its forward axis. Collect
 * posts a potion gain of one, gets its explosion from Spawner2.Spawn, and then Spawner2.Destroy2
 * removes the pickup.
 */
using UnityEngine;

public class PotionPickup : Collectable
{
	public GameObject icon;
	public GameObject shadow;
	public GameObject explosionPrefab;
	
	void Start() {
		shadow.SetActive(false);
		// Gives each pickup a random starting spin so they do not line up.
		icon.transform.RotateAround(icon.transform.forward, Random.Range(0, 360));
		Vector3 p = icon.transform.localPosition;
		p.y += 0.3f;
		iTween.MoveTo(icon, iTween.Hash(
			"time", 1f, 
			"position", p, 
			"islocal", true, 
			"easetype", iTween.EaseType.easeInOutSine, 
			"looptype", iTween.LoopType.pingPong));
		// Starts the icon at a random point up to 0.15 below the tween's top, which offsets the
		// bobbing phase.
		p.y -= Random.Range(0f, 0.15f);
		icon.transform.localPosition = p;
	}
	
	void OnEnable() {
		gameObject.collider.enabled = true;
	}
	
	void Update() {
		icon.transform.RotateAround(icon.transform.forward, 3f * Time.deltaTime);
	}
	
	void OnCollisionEnter() {
		shadow.SetActive(true);
	}

	public override void Collect() {
		Messenger<int>.postMessage (GameMessageType.OnPlayerGainPotion, 1);
		gameObject.collider.enabled = false;
		Spawner2.Spawn(explosionPrefab, icon.transform.position + Vector3.up, Quaternion.identity);
		Spawner2.Destroy2(gameObject);
    }
}
