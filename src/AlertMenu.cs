/*
 * Shows a modal alert with a title, body and one or two buttons, filled from the AlertMenuParams
 * handed to ProcessOpen. ProcessOpen keeps those params. When a button is released, OnInputAction
 * reads them to report the chosen button's text to Alerts.CloseAlert, close the window and then
 * run the matching callback. Enable and Disable attach and detach one handler shared by all three
 * buttons.
 */
using System;
using UnityEngine;

public class AlertMenu : Window2
{

	public InputElement duo1Button, duo2Button, soloButton;

	public tk2dTextMesh titleLabel;
	public MultilineText bodyText;

    /// <summary>
    /// ClickAction is also the callback type held by the resurrect and store menu params.
    /// </summary>
    public delegate void ClickAction();
    public delegate void SettingsAlertClickAction(string text);

    AlertMenuParams param;
	
	override protected void Enable()
	{
		duo1Button.inputAction += OnInputAction;
		duo2Button.inputAction += OnInputAction;		
		soloButton.inputAction += OnInputAction;
	}
	override protected void Disable()
	{
		duo1Button.inputAction -= OnInputAction;
		duo2Button.inputAction -= OnInputAction;
		soloButton.inputAction -= OnInputAction;

	}	

    void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
		// Only the release action counts; any other action on a button does nothing.
		if (action == InputElement.InputAction.UP) 
		{
			if(target == duo1Button)
			{
				// The callback runs only after CloseAlert and CloseSelf, so it sees the alert
				// already closed.
				Alerts.CloseAlert(param.alert, param.alert.buttons[0].text);
				CloseSelf();
				if(param.yesFunc != null)
				{
					param.yesFunc();
				}
			}else if(target == duo2Button)
			{
				Alerts.CloseAlert(param.alert, param.alert.buttons[1].text);
				CloseSelf();
				if(param.noFunc != null)
				{
					param.noFunc();
				}
			}
			else if(target == soloButton)
			{
				// The solo button also reports buttons[0], since a one-button alert has only that
				// entry.
				Alerts.CloseAlert(param.alert, param.alert.buttons[0].text);
				CloseSelf();
				if(param.okFunc != null)
				{
					param.okFunc();
				}
			}

	
		}		
    }

	// Open effects, waits for this to finish playing
	override protected System.Collections.IEnumerator ProcessOpen (Window2Params parameters)
	{
		param = (AlertMenuParams)parameters;
		
		titleLabel.text = param.alert.title.ToUpper();
		titleLabel.Commit();
		
		bodyText.UpdateText(param.alert.body.ToUpper());
	    
		// A button count other than one or two leaves button visibility as it was.
		if(param.alert.buttons.Count == 1){
			duo1Button.gameObject.SetActive(false);
			duo2Button.gameObject.SetActive(false);
			soloButton.gameObject.SetActive(true);
			soloButton.GetComponentInChildren<tk2dTextMesh>().text = param.alert.buttons[0].text;
			soloButton.GetComponentInChildren<tk2dTextMesh>().Commit();
		}else if(param.alert.buttons.Count == 2){
			duo1Button.gameObject.SetActive(true);
			duo2Button.gameObject.SetActive(true);
			soloButton.gameObject.SetActive(false);
			duo1Button.GetComponentInChildren<tk2dTextMesh>().text = param.alert.buttons[0].text;
			duo1Button.GetComponentInChildren<tk2dTextMesh>().Commit();
			duo2Button.GetComponentInChildren<tk2dTextMesh>().text = param.alert.buttons[1].text;
			duo2Button.GetComponentInChildren<tk2dTextMesh>().Commit();

		}
		
		// Completes at once: OnOpenComplete is called before the first yield, so there is nothing
		// to wait on.
		OnOpenComplete();
	    yield break;
	}
}
