/*
 * Posts the confirmed email and age, with the settings' code type and payload, as a signed AuthWWW
 * form and shows the server's reply. ProcessOpen finishes opening at once; the post's callback
 * later replaces the label text and brings OK back, and releasing OK closes the window.
 */
using System.Collections;

/// <summary>
/// Submits the confirmed email and age to the promo server and shows its answer; OK closes.
/// </summary>
public class EmailSubscribeResultMenu : Window2
{
	public InputElement okButton;
	public MultilineText messageLabel;

	protected override void Enable()
	{
		okButton.inputAction += OnInputAction;
	}

	protected override void Disable()
	{
		okButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			CloseSelf();
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		EmailSubscribeResultMenuParams param = (EmailSubscribeResultMenuParams)parameters;
		// OK shows again once the answer is in, so the window is not closed mid-request.
		okButton.gameObject.SetActive(false);
		ShowMessage("SUBMITTING...");

		AuthWWW www = new AuthWWW("https://www.promo-server.example/promocodes/register.php", GameSettings.instance.buildSettings.projectKey);
		www.form.Add("email", param.email);
		www.form.Add("age", param.age);
		www.form.Add("project_id", 9);
		www.form.Add("codetype", GameSettings.instance.definition.emailCodeType);
		www.form.Add("codepayload", GameSettings.instance.definition.emailCodePayload);
		www.Send(obj =>
		{
			// Error is null only when the post worked and the answer parsed as JSON with no
			// "error" object, so json is set here; the message shows in upper case, and only a
			// status of "ok" is tracked.
			if (obj.error == null)
			{
				ShowMessage(obj.json.GetString("message", string.Empty).ToUpper());
				if (obj.json.GetString("status", string.Empty) == "ok")
				{
					Rawplot.FindAndTrack("EmailSubscribed");
				}
			}
			else
			{
				ShowMessage("SORRY, THERE WAS AN ERROR. PLEASE TRY LATER");
			}
			okButton.gameObject.SetActive(true);
		});

		OnOpenComplete();
		yield break;
	}

	private void ShowMessage(string text)
	{
		messageLabel.text = text;
		messageLabel.Commit();
	}
}
