using UnityEngine;

/// <summary>
/// A short message popping up over the runner (damage, healing, the coin multiplier): it floats
/// up, then goes back to the pool.
/// </summary>
public class CharMessage : MonoBehaviour
{
	public tk2dTextMesh label;

	public void Popup(CharMessageConfig config)
	{
		label.text = config.message;
		label.color = config.col1;
		label.Commit();
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + Vector3.up * 2f, "islocal", true, "time", 0.8f, "oncomplete", "Despawn", "oncompletetarget", gameObject));
	}

	private void Despawn()
	{
		Spawner2.Destroy2(gameObject);
	}
}
