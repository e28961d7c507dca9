using System.Collections;
using UnityEngine;

/// <summary>
/// A grunt's grenade: held until thrown, then it falls and goes off after its fuse, blasting the
/// runner by distance.
/// </summary>
public class Grenade : Projectile
{
	public float fuse = 1.2f;

	private void OnEnable()
	{
		rigidbody.useGravity = false;
	}

	public void Activate()
	{
		rigidbody.useGravity = true;
		StartCoroutine(Fuse());
	}

	private IEnumerator Fuse()
	{
		yield return new WaitForSeconds(fuse);
		Messenger<CharacterImpact>.postMessage(GameMessageType.OnPlayerForce, new CharacterImpact()
		{
			location = transform.position,
			direction = Vector3.zero,
			presetImpact = -1f,
			maxImpact = 25 * strength,
			impactFalloff = 4f,
			damageMult = 1f
		});
		Detonate();
	}
}
