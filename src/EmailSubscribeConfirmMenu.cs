/*
 * Runs the confirmation step of an email signup. It shows the email in upper case with the age
 * held alongside. OK closes this window and opens the result overlay with both values, and Back
 * returns to the entry menu. Both overlays go through the "Alerts" window manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmailSubscribeConfirmMenu : Window2
{
	public InputElement okButton;
	public InputElement backButton;
	public tk2dTextMesh emailLabel;
	public string age;

	protected override void Enable()
	{
		// Both buttons share one handler, which tells them apart by comparing the target.
		okButton.inputAction += OnInputAction;
		backButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		okButton.inputAction -= OnInputAction;
		backButton.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == okButton)
			{
				CloseSelf();
				// The email passed on is the label's text, so it is the upper-cased form set in
				// ProcessOpen, not the raw input.
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("EmailSubscribeResultMenu", new EmailSubscribeResultMenuParams() { email = emailLabel.text, age = age });	
			}
			else if( target == backButton)
			{
				CloseSelf();
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("EmailSubscribeMenu");	
			}
		}
	}

	/// <summary>
	/// Expects EmailSubscribeResultMenuParams; any other type makes the cast null and the email
	/// read throw.
	/// </summary>
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		emailLabel.text = (parameters as EmailSubscribeResultMenuParams).email.ToUpper();
		emailLabel.Commit();
		// The age is not shown; it is only kept so OK can forward it.
		age = (parameters as EmailSubscribeResultMenuParams).age;
		OnOpenComplete();
		yield break;
	}
}
