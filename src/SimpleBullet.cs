using UnityEngine;

/// <summary>
/// A grunt's tracer: flies forward dist units, then goes back to the pool.
/// </summary>
public class SimpleBullet : MonoBehaviour
{
	public float speed = 200f;
	public float dist = 100f;

	private float travelled;

	private void OnEnable()
	{
		travelled = 0;
	}

	private void Update()
	{
		float step = speed * Time.deltaTime;
		transform.position += transform.forward * step;
		travelled += step;
		if (travelled >= dist)
		{
			Spawner2.Destroy2(gameObject);
		}
	}
}
