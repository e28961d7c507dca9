/// <summary>
/// The redeem-code window: the code from the subscription mail goes to the promo server, whose
/// message is shown; a code it accepts grants its reward as a remote action.
/// </summary>
public class RedeemCodeMenu : Window2
{
	public DallenexUITextField codeInput;
	public InputElement redeemButton;
	public tk2dTextMesh messageLabel;
	public InputElement closeButton;

	protected override void Enable()
	{
		redeemButton.inputAction += OnInputAction;
		closeButton.inputAction += OnInputAction;
	}

	protected override void Disable()
	{
		redeemButton.inputAction -= OnInputAction;
		closeButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == closeButton)
			{
				CloseSelf();
			}
			// An empty code (the field's default text) fails the field's own check and is not sent.
			else if (codeInput.Validate())
			{
				Redeem(codeInput.GetText());
			}
		}
	}

	/// <summary>
	/// Posts the code beside the email sign-up; on "ok" the reply's codetype and codepayload are
	/// granted.
	/// </summary>
	private void Redeem(string code)
	{
		AuthWWW www = new AuthWWW("https://www.promo-server.example/promocodes/redeem.php", GameSettings.instance.buildSettings.projectKey);
		www.form.Add("code", code);
		www.form.Add("project_id", 9);
		www.Send(delegate(AuthWWW.Result result)
		{
			messageLabel.text = (result.error == null ? result.json.GetString("message", string.Empty) : "Sorry, there was an error. Please try later").ToUpper();
			messageLabel.Commit();
			if (result.error == null && result.json.GetString("status", string.Empty) == "ok")
			{
				RemoteActionManager.HandleRemoteAction(new RemoteAction() { type = result.json.GetString("codetype", string.Empty), payload = result.json.GetString("codepayload", string.Empty) });
			}
		});
	}
}
