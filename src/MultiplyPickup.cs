/*
 * A pickup that bobs and spins its icon. On Collect it posts a multiplier gain of one, spawns an
 * explosion above the icon and hands itself to Spawner2.Destroy2.
 */
using UnityEngine;

public class MultiplyPickup : Collectable
{
	public GameObject icon;
	public GameObject shadow;
	public GameObject explosionPrefab;

	void Start() {
		shadow.SetActive(false);
		// Turns the icon by a single frame's worth of the Update spin.
		icon.transform.RotateAround(icon.transform.up, 3f * Time.deltaTime);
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
	
	void OnEnable() {
		gameObject.collider.enabled = true;
	}

	void Update() {
		icon.transform.RotateAround(icon.transform.up, 3f * Time.deltaTime);
	}

	/// <summary>
	/// Shows the shadow on any collision, and OnEnable does not hide it again.
	/// </summary>
	void OnCollisionEnter() {
		shadow.SetActive(true);
	}

	public override void Collect() {
		Messenger<int>.postMessage (GameMessageType.OnPlayerGainMultiplier, 1);
		gameObject.collider.enabled = false;
		Instantiate(explosionPrefab, icon.transform.position + Vector3.up, Quaternion.identity);
		Spawner2.Destroy2(gameObject);
    }
}
