/*
 * Shows a free-coins offer with its text in upper case, plus a button that is either a coin amount
 * with an icon or a plain upper-case label.
 */
using System;
using UnityEngine;

public class FreeCoinsButton : MonoBehaviour
{
	public FreeCoinsItem item;

	public InputElement inputElement;

	public tk2dTextMesh mainLabel;

	public UICurrencyText currency;

	public tk2dTextMesh altLabel;

	public void SetItem(FreeCoinsItem item)
	{
		this.item = item;
		mainLabel.text = item.text.ToUpper();
		mainLabel.Commit();
		// A button value such as "50Coins" shows 50 in the currency display, and any other value
		// goes to altLabel.
		if (item.button.EndsWith("Coins"))
		{
			currency.mainLabel.gameObject.SetActive(true);
			currency.icon.gameObject.SetActive(true);
			currency.UpdateValue(item.button.Split(new string[1] { "Coins" }, StringSplitOptions.None)[0]);
			altLabel.gameObject.SetActive(false);
		}
		else
		{
			currency.mainLabel.gameObject.SetActive(false);
			currency.icon.gameObject.SetActive(false);
			altLabel.gameObject.SetActive(true);
			altLabel.text = item.button.ToUpper();
			altLabel.Commit();
		}
	}
}
