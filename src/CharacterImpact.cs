using UnityEngine;

/// <summary>
/// A push on the runner (OnPlayerForce). A negative presetImpact means the push falls off with
/// distance from location; presetDamage below 0 pushes only, above 0 is fixed damage, 0 derives
/// damage from the push.
/// </summary>
public class CharacterImpact
{
	public Vector3 location;
	public Vector3 direction;
	public float presetDamage;
	public float presetImpact;
	public float maxImpact;
	public float impactFalloff;
	public float damageMult;
	public CharacterImpactSource source;
}
