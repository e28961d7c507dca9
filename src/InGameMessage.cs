/*
 * Pops a colored text message in from origPoint to targetPoint and moves it back after a delay.
 */
using System.Collections;
using UnityEngine;

public class InGameMessage : MonoBehaviour
{
	public tk2dTextMesh label;

	public Transform origPoint;

	public Transform targetPoint;

	private void Awake()
	{
		label.gameObject.SetActive(false);
	}

	public void Popup(InGameMessageConfig config)
	{
		Debug.Log("--config.length:" + config.length);
		label.color = config.col1;
		label.color2 = config.col2;
		label.text = config.message;
		label.Commit();
		label.gameObject.SetActive(true);
		// The coroutine is named by a string, so this stop cancels a pending move-back from an
		// earlier popup.
		StopCoroutine("BounceIn");
		// Lengths of 0.1 or less become 1.8 seconds, so when started from here BounceIn always
		// waits and then moves the label back.
		StartCoroutine("BounceIn", (config.length <= 0.1f) ? 1.8f : config.length);
	}

	private IEnumerator BounceIn(float length)
	{
		label.gameObject.transform.position = origPoint.position;
		iTween.MoveTo(label.gameObject, iTween.Hash("position", targetPoint.position, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
		if (!(length <= 0f))
		{
			yield return new WaitForSeconds(length);
			iTween.MoveTo(label.gameObject, iTween.Hash("position", origPoint.position, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
		}
	}

	/// <summary>
	/// Moves the label back at once, but any running BounceIn will still move it back again after
	/// its wait.
	/// </summary>
	public void BounceOut()
	{
		iTween.MoveTo(label.gameObject, iTween.Hash("position", origPoint.position, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
	}
}
