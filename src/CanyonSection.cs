using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of track. The editor sets its meshes, ground collider, the offset and turn to the next
/// piece, its camera events and coin spots; during a run it keeps what was spawned on it.
/// </summary>
public class CanyonSection : MonoBehaviour
{
	public int weight;
	public MeshRenderer[] canyonMeshes;
	public Vector3 nextPosition;
	public Vector3 nextRotation;
	public Collider mainCollider;
	public List<CanyonEvent> events = new List<CanyonEvent>();
	public List<CoinPresetLocation> coinLocations = new List<CoinPresetLocation>();

	[HideInInspector]
	public List<GameObject> consumables = new List<GameObject>();

	[HideInInspector]
	public List<Target> targets = new List<Target>();

	public void AddTarget(Target target)
	{
		targets.Add(target);
	}

	/// <summary>
	/// Wakes the section's targets as the runner comes up to it.
	/// </summary>
	public void Activate()
	{
		foreach (Target target in targets)
		{
			target.Activate();
		}
	}

	/// <summary>
	/// Only the bonus chamber has a trigger on its root: the runner entering it starts the chamber
	/// (music, the next canyon's look, the level unlock and the urns).
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Messenger.postMessage(GameMessageType.OnEnterBonus);
			Messenger.postMessage(GameMessageType.OnDoChangeTerrain);
			Messenger.postMessage(GameMessageType.OnCreateBonuses);
		}
	}
}
