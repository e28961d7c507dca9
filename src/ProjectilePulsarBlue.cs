using UnityEngine;

/// <summary>
/// The artillery's shot: flies straight where it was aimed and blasts the runner with a pulsar
/// hit on the first trigger it meets.
/// </summary>
public class ProjectilePulsarBlue : Projectile
{
	public float speed;

	private void OnTriggerEnter(Collider collider)
	{
		Messenger<CharacterImpact>.postMessage(GameMessageType.OnPlayerForce, new CharacterImpact()
		{
			location = transform.position,
			direction = Vector3.zero,
			presetImpact = -1f,
			maxImpact = 25 * strength,
			impactFalloff = 7f,
			damageMult = 1.5f,
			source = CharacterImpactSource.PULSAR_BLUE
		});
		Detonate();
	}

	private void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
