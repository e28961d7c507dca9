using System;
using UnityEngine;

/// <summary>
/// Base of enemies and destructibles: a health pool that dies at zero. Each subclass explodes and
/// drops its own loot from OnDie.
/// </summary>
public class Target : MonoBehaviour
{
	public event Action<Target> onDestroyed;

	/// <summary>
	/// The stage's enemy strength multiplies this in the enemy Init.
	/// </summary>
	public float maxHealth = 20f;

	/// <summary>
	/// Where shots aim and loot drops from.
	/// </summary>
	public Transform aimSpot;

	[HideInInspector]
	public Character runner;

	[HideInInspector]
	public CanyonSection section;

	[HideInInspector]
	public float health;

	[HideInInspector]
	public bool isDead;

	[HideInInspector]
	public float strength = 1f;

	[HideInInspector]
	public float fireRate;

	[HideInInspector]
	public float burstFreq;

	[HideInInspector]
	public float burstSpeed;

	[HideInInspector]
	public int burstAmount;

	public virtual void Init(Character runner, CanyonSection section)
	{
		this.runner = runner;
		this.section = section;
		health = maxHealth;
	}

	public virtual void Init(Character runner, CanyonSection section, float strength, float fireRate, float burstFreq, float burstSpeed, int burstAmount, string burstType)
	{
		this.strength = strength;
		this.fireRate = fireRate;
		this.burstFreq = burstFreq;
		this.burstSpeed = burstSpeed;
		this.burstAmount = burstAmount;
		maxHealth *= strength;
		Init(runner, section);
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	/// <summary>
	/// A dead target takes no more damage; one that OnDie leaves alive (a mine) can die again.
	/// </summary>
	public void TakeDamage(float damage)
	{
		if (isDead)
		{
			return;
		}
		health -= damage;
		if (health <= 0)
		{
			OnDie();
		}
	}

	/// <summary>
	/// Marks the target dead and tells the runner, who counts the kill.
	/// </summary>
	protected virtual void OnDie()
	{
		isDead = true;
		if (onDestroyed != null)
		{
			onDestroyed(this);
		}
	}

	protected virtual void Explode()
	{
	}
}
