using UnityEngine;

/// <summary>
/// An amount of a currency: the number beside the currency's icon.
/// </summary>
public class UICurrencyText : MonoBehaviour
{
	public tk2dTextMesh mainLabel;

	public GeekSprite icon;

	public void UpdateValue(int value)
	{
		UpdateValue(value.ToString());
	}

	public void UpdateValue(string value)
	{
		mainLabel.text = value;
		mainLabel.Commit();
	}
}
