/*
 * Keeps the coin and potion labels in step with GameManager, and slides the potion label and the
 * background left as the number strings get longer. Start fills both labels once from the current
 * amounts. After that, each update event refreshes one label and lays out both again. The add
 * button opens the store overlay.
 */
using UnityEngine;

public class CoinPanel : MonoBehaviour
{
	public GameObject background;

	public InputElement addButton;

	public UICurrencyText coinAmountLabel;

	public UICurrencyText resAmountLabel;

	private float bgPanelStartX;

	private float coinStartX;

	private void Start()
	{
		bgPanelStartX = background.transform.localPosition.x;
		bgPanelStartX = background.transform.localPosition.x;
		HandleonUpdateAmount(GameManager.GetInstance().coins.GetAmount(), GameManager.GetInstance().coins.GetAmount(), true);
		HandleonUpdateResAmount(GameManager.GetInstance().potions.GetAmount(), GameManager.GetInstance().potions.GetAmount(), true);
	}

	private void OnEnable()
	{
		GameManager.GetInstance().coins.onUpdateAmount += HandleonUpdateAmount;
		GameManager.GetInstance().potions.onUpdateAmount += HandleonUpdateResAmount;
		addButton.inputAction += OnInputAction;
	}

	private void OnDisable()
	{
		GameManager.GetInstance().coins.onUpdateAmount -= HandleonUpdateAmount;
		GameManager.GetInstance().potions.onUpdateAmount -= HandleonUpdateResAmount;
		addButton.inputAction -= OnInputAction;
	}

	private void HandleonUpdateAmount(int oldAmount, int amount, bool isInstant)
	{
		coinAmountLabel.UpdateValue(amount);
		UpdateBackgroundPos(coinAmountLabel.mainLabel.text, resAmountLabel.mainLabel.text);
	}

	private void HandleonUpdateResAmount(int oldAmount, int amount, bool isInstant)
	{
		resAmountLabel.UpdateValue(amount);
		UpdateBackgroundPos(coinAmountLabel.mainLabel.text, resAmountLabel.mainLabel.text);
	}

	private void UpdateBackgroundPos(string amount1, string amount2)
	{
		Vector3 localPosition = resAmountLabel.transform.localPosition;
		// Each character shifts the label 1.3 units left. With bgPanelStartX at 0 and coin text
		// "1234", the potion label goes to -5.2 - 12 = -17.2.
		localPosition.x = bgPanelStartX - 1.3f * coinAmountLabel.mainLabel.text.Length - 12f;
		resAmountLabel.transform.localPosition = localPosition;
		localPosition = background.transform.localPosition;
		// The background shift counts both strings, so "1234" and "56" give 0 - 5.2 - 2.6 = -7.8.
		localPosition.x = bgPanelStartX - 1.3f * amount1.Length - 1.3f * amount2.Length;
		background.transform.localPosition = localPosition;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// The store opens only when the Alerts manager has no window showing, so repeated taps
		// don't stack store overlays.
		if (action == InputElement.InputAction.UP && target == addButton && WindowManager2.GetInstance("Alerts").currentWindow == null)
		{
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
		}
	}

	private void Update()
	{
	}
}
