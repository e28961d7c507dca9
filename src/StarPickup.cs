/*
 * A star pickup that bobs its icon and spins it about its forward axis, and shows its shadow only
 * after touching a canyon section. On Collect it posts a bonus gain of one, spawns an explosion
 * above the icon and passes itself to Spawner2.Destroy2.
 */
using UnityEngine;

public class StarPickup : Collectable
{
	public GameObject icon;
	public GameObject shadow;
	public GameObject explosionPrefab;
	
	void Start() {
		shadow.SetActive(false);
		icon.transform.RotateAround(icon.transform.forward, 3f * Time.deltaTime);
		Vector3 p = icon.transform.localPosition;
		p.z += 0.3f;
		iTween.MoveTo(icon, iTween.Hash(
			"time", 1f, 
			"position", p, 
			"islocal", true, 
			"easetype", iTween.EaseType.easeInOutSine, 
			"looptype", iTween.LoopType.pingPong));
		p.z -= Random.Range(0f, 0.3f);
		icon.transform.localPosition = p;
	}
	
	/// <summary>
	/// Each time the object is enabled again this hides the shadow and re-enables the collider,
	/// since Collect disables the collider.
	/// </summary>
	void OnEnable() {
		shadow.SetActive(false);
		gameObject.collider.enabled = true;
	}
	
	void Update() {
		icon.transform.RotateAround(icon.transform.forward, 3f * Time.deltaTime);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.collider.CompareTag("CanyonSection")) {
			shadow.SetActive(true);
		}
	}

	public override void Collect() {
		Messenger<int>.postMessage (GameMessageType.OnPlayerGainBonus, 1);
		gameObject.collider.enabled = false;
		Instantiate(explosionPrefab, icon.transform.position + Vector3.up, Quaternion.identity);
		Spawner2.Destroy2(gameObject);
    }
}
