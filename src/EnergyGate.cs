/*
 * Pulses the material's tint each frame, swinging green up to a third either side of startingCol.
 */
using UnityEngine;

public class EnergyGate : MonoBehaviour
{
	public Color startingCol;

	public Material material;

	private void Update()
	{
		float swing = Mathf.Sin(Time.time * 8f) / 3f;
		this.material.SetColor("_TintColor", new Color(this.startingCol.r, this.startingCol.g - swing, this.startingCol.b, this.startingCol.a));
	}
}
