/// <summary>
/// The redeem-code window; its close button closes it.
/// </summary>
public class RedeemCodeMenu : Window2
{
	public InputElement closeButton;

	protected override void Enable()
	{
		closeButton.inputAction += OnInputAction;
	}

	protected override void Disable()
	{
		closeButton.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			CloseSelf();
		}
	}
}
