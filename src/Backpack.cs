using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the packs the special button fires: Activate tells the runner which pack it is, then
/// runs the pack's own effect for duration seconds.
/// </summary>
public class Backpack : MonoBehaviour
{
	public BackpackType type;
	public float duration;

	public void Activate()
	{
		Messenger<BackpackType>.postMessage(GameMessageType.OnActivateBackpack, type);
		StartCoroutine(Activate2());
	}

	protected virtual IEnumerator Activate2()
	{
		yield break;
	}

	/// <summary>
	/// A pack is spent once its effect ends.
	/// </summary>
	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
