/*
 * Tutorial window that closes when the resume button is released or the menu selector picks "OK".
 * Closing restores normal time and records in PlayerPrefs that tutorial 1 was seen.
 */
using UnityEngine;

public class Tutorial1Menu : Window2
{
	public InputElement resumeButton;	
	public MenuSelector menuSelector;
	
	protected override void Enable()
	{
		resumeButton.inputAction += OnInputAction;
		
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	protected override void Disable()
	{
		resumeButton.inputAction -= OnInputAction;
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if(action != InputElement.InputAction.UP)
			return;
		
		if(target == resumeButton)
		{
			SelectOK();
		}		
	}
	
	private void OnSelectMenuItem(string itemId)
	{
		switch(itemId)
		{
		case "OK":
			SelectOK();
			break;
		}
	}
	
	private void SelectOK()
	{
		// Resets the time scale to normal speed. The flag is set without a PlayerPrefs.Save call
		// here.
		Time.timeScale = 1;
		PlayerPrefs.SetInt("hasSeenTutorial1", 1);
		CloseSelf();
	}
}
