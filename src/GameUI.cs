/*
 * In-game HUD. Start hides the aimers and buttons, and ActivateGame later shows the jump and pause
 * buttons and enables the child camera. Each hand's weapon gets an aimer through ActivateLeft or
 * ActivateRight. While enabled, it listens for show and hide message events and drives the
 * InGameMessage popup.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
	public Character character;
	
	public tk2dTextMesh healthText;
	public tk2dTextMesh coinsText;
	public GameObject coinIcon;
	
	public GunAimerWithNipple aimerLeft;
	public GunAimerWithNipple aimerRight;
	
	public JumpButton jumpButton;
	public PauseButton pauseButton;
	public tk2dTextMesh testGameOver;
	
	public InGameMessage message;
	
	private void OnEnable()
	{
		Messenger<InGameMessageConfig>.addListener(GameMessageType.OnShowMessage, OnShowMessage);
		Messenger.addListener(GameMessageType.OnHideMessage, OnHideMessage);
	}
	
	private void OnDisable()
	{
		Messenger<InGameMessageConfig>.removeListener(GameMessageType.OnShowMessage, OnShowMessage);
		Messenger.removeListener(GameMessageType.OnHideMessage, OnHideMessage);
	}
	
	private void Start()
	{
		Hide();
	}
	
	private void OnShowMessage(InGameMessageConfig config)
	{
		message.gameObject.SetActive(true);
		message.Popup(config);
	}
	
	private void OnHideMessage()
	{
		message.BounceOut();
	}
	
	/// <summary>
	/// Returns null for an empty gun slot, leaving that aimer hidden; otherwise it binds the
	/// weapon, shows the aimer and returns it.
	/// </summary>
	public Aimer ActivateLeft(CharacterWeapon weapon)
	{
		if (!(weapon is CharacterGunEmpty))
		{
			aimerLeft.SetWeapon(weapon);
			aimerLeft.gameObject.SetActive(true);
			return aimerLeft;
		}
		else
		{
			return null;
		}
	}
	
	public Aimer ActivateRight(CharacterWeapon weapon)
	{
		if (!(weapon is CharacterGunEmpty))
		{
			aimerRight.SetWeapon(weapon);
			aimerRight.gameObject.SetActive(true);
			return aimerRight;
		}
		else
		{
			return null;
		}
	}
	
	public void ActivateGame()
	{
		jumpButton.gameObject.SetActive(true);
		pauseButton.gameObject.SetActive(true);
		
		GetComponentInChildren<Camera>().enabled = true;
	}
	
	/// <summary>
	/// Hides the aimers and buttons only; the camera that ActivateGame enables is left as it is.
	/// </summary>
	public void Hide()
	{
		aimerLeft.gameObject.SetActive(false);
		aimerRight.gameObject.SetActive(false);
		jumpButton.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive(false);
	}
}
