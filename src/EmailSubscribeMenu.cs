/*
 * Runs a three-panel email signup form inside one window. Panel 0 takes the email and age, panel 1
 * confirms the email, and panel 2 shows the server's reply. One input handler switches panels by
 * toggling their active state. SubmitEmail posts the form and fills panel 2 from the response when
 * its callback runs. Enable and Disable must stay paired so that each button's handler is added
 * and removed exactly once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmailSubscribeMenu : Window2
{
	public GameObject contentPanel0;
	public GameObject contentPanel1;
	public GameObject contentPanel2;
	
	public InputElement subscribeButton;
	public InputElement closeButton;
	public DallenexUITextField emailInput;
	public DallenexUITextField ageInput;
	
	public MultilineText titleLabel;
	public tk2dTextMesh messageLabel;
	
	public InputElement c1_okButton;
	public InputElement c1_backButton;
	public tk2dTextMesh c1_emailLabel;
	
	public InputElement c2_okButton;
	public MultilineText c2_messageLabel;
	
	/// <summary>
	/// Holds the server's status string, or "error" after a failed request, once the callback has
	/// run.
	/// </summary>
	string subResult;
	
	protected override void Enable()
	{
		closeButton.inputAction += OnInputAction;
		subscribeButton.inputAction += OnInputAction;
		c1_okButton.inputAction += OnInputAction;
		c1_backButton.inputAction += OnInputAction;
		c2_okButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		closeButton.inputAction -= OnInputAction;
		subscribeButton.inputAction -= OnInputAction;
		c1_okButton.inputAction -= OnInputAction;
		c1_backButton.inputAction -= OnInputAction;
		c2_okButton.inputAction -= OnInputAction;
		
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == closeButton)
			{
				CloseSelf();
			}
			else if( target == subscribeButton)
			{
				// The fields are checked in order and only the first invalid one is marked red, so
				// a bad email hides a bad age until the email passes.
				if (!emailInput.Validate())
				{
					emailInput.textMesh.color = Color.red;
					emailInput.textMesh.color2 = Color.red;
					emailInput.textMesh.Commit();
				}
				else if (!ageInput.Validate())
				{
					ageInput.textMesh.color = Color.red;
					ageInput.textMesh.color2 = Color.red;
					ageInput.textMesh.Commit();
				}
				else
				{
					contentPanel0.SetActive(false);	
					contentPanel1.SetActive(true);
					// Copies the email into the confirm label. SubmitEmail later reads it back
					// from this label, not from the input field.
					c1_emailLabel.text = emailInput.GetText();
					c1_emailLabel.Commit();
				}
			}
			else if( target == c1_backButton)
			{
				Debug.Log("c1_backButton");
				contentPanel0.SetActive(true);
				contentPanel1.SetActive(false);
			}
			else if( target == c1_okButton)
			{
				Debug.Log("c1_okButton");
				contentPanel1.SetActive(false);
				contentPanel2.SetActive(true);

				// The age is read fresh from its input field here, since panel 1 never stores it.
				SubmitEmail(c1_emailLabel.text, ageInput.GetText());
			}
			else if( target == c2_okButton)
			{
				CloseSelf();
			}
		}
	}
	
	void SubmitEmail(string email, string age)
	{
		// Hiding OK until the callback shows it again keeps panel 2 from being closed through that
		// button while the request is pending.
		c2_okButton.gameObject.SetActive(false);
		c2_messageLabel.gameObject.SetActive(true);
		c2_messageLabel.UpdateText("SUBMITTING...");
		c2_messageLabel.Commit();
		
		AuthWWW www = new AuthWWW("https://www.promo-server.example/promocodes/register.php", GameSettings.instance.buildSettings.projectKey);
		www.form.Add("email", email);
		www.form.Add("age", age);
		// The project_id value is sent as a fixed number; the code type and payload come from the
		// game definition.
		www.form.Add("project_id", 9);
		www.form.Add("codetype", GameSettings.instance.definition.emailCodeType);
		www.form.Add("codepayload", GameSettings.instance.definition.emailCodePayload);
		
		// The lambda runs later, when the response arrives, and changes the label, subResult and
		// OK button from there.
		www.Send ((obj) =>
			{
				if (obj.error == null)
				{
	                // A missing status becomes an empty string, so only a literal "ok" counts as
	                // success below.
	                subResult = obj.json.GetString("status", string.Empty);
		            c2_messageLabel.UpdateText(obj.json.GetString("message", "message here").ToUpper());
					if( subResult == "ok" ) {
	                	RawplotItem rawplotItem = new RawplotItem();
	                	// The signup is tracked only when the status is "ok" and the definition
	                	// has an item named "EmailSubscribed"; otherwise nothing is sent.
	                	if( GameSettings.instance.definition.GetRawplotItem(ref rawplotItem, "EmailSubscribed") ) {
	               		    Rawplot.Track(rawplotItem);
	                	}
					}
				}
				else
				{
					subResult = "error";
		            c2_messageLabel.UpdateText("Sorry, there was an error. Please try later".ToUpper());
				}
				
				c2_okButton.gameObject.SetActive(true);
				// This Commit covers both branches, so it displays either the server message or
				// the error text.
				c2_messageLabel.Commit();	
			});
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		// The title comes from the game definition each time the window opens.
		titleLabel.UpdateText(GameSettings.instance.definition.emailSubscribeBody.ToUpper());
		
		OnOpenComplete();
		yield break;
	}
}
