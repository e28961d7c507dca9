/*
 * Shows the character's coin count and turns an icon half a turn per coin, easing toward that
 * angle each frame.
 */
using UnityEngine;

public class CoinInfo : MonoBehaviour
{
	public Character character;

	public GameObject icon;

	public tk2dTextMesh textLabel;

	private float targetYRot;

	private float currentYRot;

	private void OnEnable()
	{
		character.onChangedCoins += HandleCharacteronChangedCoins;
		HandleCharacteronChangedCoins(0f);
	}

	private void OnDisable()
	{
		character.onChangedCoins -= HandleCharacteronChangedCoins;
	}

	private void HandleCharacteronChangedCoins(float coins)
	{
		targetYRot = coins * 180f;
		textLabel.text = string.Empty + (int)coins;
		textLabel.Commit();
	}

	private void Update()
	{
		// Each frame closes a tenth of the remaining gap, so going from 0 toward 540 moves to 54
		// and then to 102.6.
		currentYRot += (targetYRot - currentYRot) / 10f;
		Vector3 eulerAngles = icon.transform.rotation.eulerAngles;
		eulerAngles.y = currentYRot;
		icon.transform.rotation = Quaternion.Euler(eulerAngles);
	}
}
