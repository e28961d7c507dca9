using UnityEngine;

/// <summary>
/// A hand gun: each shot spends a round and hits the nearest live target ahead of the runner with
/// the gun's power.
/// </summary>
public class CharacterGun : CharacterWeapon
{
	public Character character;
	public float fireDelay = 0.2f;

	/// <summary>
	/// Towards the last target shot; the runner turns his head along it while firing.
	/// </summary>
	[HideInInspector]
	public Vector3 armAimRotation;

	private float nextFireTime;

	protected virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (isFiring && ammo > 0 && Time.time >= nextFireTime)
		{
			nextFireTime = Time.time + fireDelay;
			Target target = GetTarget();
			if (target != null)
			{
				armAimRotation = target.aimSpot.position - transform.position;
				target.TakeDamage(powerBonus);
			}
			Fire(1);
		}
	}

	/// <summary>
	/// Shoots at once; the runner stops it again on his next frame, so a tap is one shot.
	/// </summary>
	public override void OnStart(int mode)
	{
		isFiring = true;
		Update();
	}

	public override void OnStop(int mode)
	{
		isFiring = false;
	}

	public override void AddAmmo(int multiplier)
	{
		AddActualAmmo(pickupAmmo * multiplier);
	}

	private Target GetTarget()
	{
		Target nearest = null;
		float runnerZ = character.transform.position.z;
		foreach (Target target in character.targets)
		{
			// The runner heads towards -z, so a target ahead has a lower z.
			if (target != null && !target.isDead && target.transform.position.z < runnerZ && (nearest == null || target.transform.position.z > nearest.transform.position.z))
			{
				nearest = target;
			}
		}
		return nearest;
	}
}
