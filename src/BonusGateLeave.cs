using UnityEngine;

/// <summary>
/// The bonus chamber's way out, labelled with the number of the level ahead; the runner passing
/// through it ends the chamber.
/// </summary>
public class BonusGateLeave : MonoBehaviour
{
	public tk2dTextMesh numberLabel;

	public void SetNumber(string number)
	{
		numberLabel.text = number;
		numberLabel.Commit();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Messenger.postMessage(GameMessageType.OnExitBonus);
		}
	}
}
