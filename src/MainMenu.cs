/// <summary>
/// The main menu: play starts a run; the other buttons open the gear-up menu, the canyon menu and
/// the store.
/// </summary>
public class MainMenu : Window2
{
	public InputElement playButton;
	public InputElement gearUpButton;
	public InputElement canyonButton;
	public InputElement storeButton;

	public MenuSelector menuSelector;

	protected override void Enable()
	{
		playButton.inputAction += OnInputAction;
		gearUpButton.inputAction += OnInputAction;
		canyonButton.inputAction += OnInputAction;
		storeButton.inputAction += OnInputAction;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	protected override void Disable()
	{
		playButton.inputAction -= OnInputAction;
		gearUpButton.inputAction -= OnInputAction;
		canyonButton.inputAction -= OnInputAction;
		storeButton.inputAction -= OnInputAction;

		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.UP)
			return;

		if (target == playButton)
			OnSelectMenuItem("Play");
		else if (target == gearUpButton)
			OnSelectMenuItem("GearUp");
		else if (target == canyonButton)
			OnSelectMenuItem("Canyon");
		else if (target == storeButton)
			OnSelectMenuItem("Store");
	}

	/// <summary>
	/// Also the menu selector's point ids.
	/// </summary>
	private void OnSelectMenuItem(string itemId)
	{
		switch (itemId)
		{
		case "Play":
			// As CanyonManager's GAME mode: the menu goes and the run starts.
			CloseSelf();
			Messenger.postMessage(GameMessageType.OnStartRunning);
			break;
		case "GearUp":
			WindowManager2.GetInstance().OpenWindow("GearUpMenu");
			break;
		case "Canyon":
			WindowManager2.GetInstance().OpenWindow("CanyonMenu3");
			break;
		case "Store":
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
			break;
		}
	}
}
