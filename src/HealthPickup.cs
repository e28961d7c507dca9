/*
 * A health pickup that bobs and spins its icon and shows its shadow once it hits a canyon section.
 * On Collect it posts healthValue as a health gain, spawns an explosion above the icon and hands
 * itself to Spawner2.Destroy2.
 */
using UnityEngine;

public class HealthPickup : Collectable
{
	public GameObject icon;
	public GameObject shadow;
	public GameObject explosionPrefab;
	public int healthValue;
	
	void Start() {
		shadow.SetActive(false);
		transform.RotateAroundLocal(Vector3.up, Random.Range(0, 360));
		Vector3 p = icon.transform.localPosition;
		p.z += 0.3f;
		iTween.MoveTo(icon, iTween.Hash(
			"time", 1f, 
			"position", p, 
			"islocal", true, 
			"easetype", iTween.EaseType.easeInOutSine, 
			"looptype", iTween.LoopType.pingPong));
		// Starts the icon at a random point up to 0.3 below the tween's top, so pickups bob out of
		// step with each other.
		p.z -= Random.Range(0f, 0.3f);
		icon.transform.localPosition = p;
	}

	void OnEnable() {
		shadow.SetActive(false);
		gameObject.collider.enabled = true;
	}

	void Update() {
		icon.transform.RotateAround(icon.transform.up, 3f * Time.deltaTime);
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.collider.CompareTag("CanyonSection")) {
			shadow.SetActive(true);
		}
	}

	public override void Collect() {
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainHealth, healthValue);
		gameObject.collider.enabled = false;
		Instantiate(explosionPrefab, icon.transform.position + Vector3.up, Quaternion.identity);
		Spawner2.Destroy2(gameObject);
	}
}
