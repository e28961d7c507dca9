/*
 * ProcessOpen keeps the params and writes e.g. "+500 COINS" for amount 500 and currency "coins".
 * It then posts OnOpenCurrencyEarned and completes at once. ProcessClose posts
 * OnCloseCurrencyEarned and completes. The OK button is hooked only between Enable and Disable.
 */
using System.Collections;

/// <summary>
/// Shows the currency just gained. Other windows hear it open and close, so a countdown can wait.
/// </summary>
public class AlertGainedCurrencyMenu : Window2
{
	public InputElement okButton;
	public tk2dTextMesh amountLabel;

	private AlertGainedCurrencyMenuParams param;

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
			// The window is asked to close before okFunc runs.
			CloseSelf();
			if (param.okFunc != null)
			{
				param.okFunc();
			}
		}
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		// Parameters of any other type make this cast throw.
		param = (AlertGainedCurrencyMenuParams)parameters;
		amountLabel.text = "+" + param.amount + " " + param.currencyID.ToUpper();
		amountLabel.Commit();
		Messenger.postMessage(GameMessageType.OnOpenCurrencyEarned);
		OnOpenComplete();
		yield break;
	}

	protected override IEnumerator ProcessClose()
	{
		Messenger.postMessage(GameMessageType.OnCloseCurrencyEarned);
		OnCloseComplete();
		yield break;
	}
}
