/*
 * Shows a resurrect prompt with a countdown from 5 to 1, and when it ends it runs the caller's
 * waitFunc or closes the window. ProcessOpen stores the parameters, fills in the cost labels, sets
 * which buttons are visible through CheckAmount, asks VideoInventory for videos and starts
 * Countdown. A button release stops the countdown and then either confirms through yesFunc, opens
 * the store overlay or plays a video. Resume is reached from the store's closeFunc or from the
 * resume and currency-closed messages; it refreshes the potion count and restarts the countdown
 * from 5.
 */
using System.Collections;
using UnityEngine;

public class ResurrectMenu : Window2
{
	public InputElement yesButton;

	public InputElement buyButton;

	public InputElement watchButton;

	public tk2dTextMesh numLabel;

	public tk2dTextMesh potionCostLabel;

	public GameObject potionCostTop;

	public tk2dTextMesh potionCurrentLabel;

	public tk2dTextMesh potionCostTopLabel;

	public AudioClip resurrectCountdownClip;

	public MenuSelector menuSelector;

	public GameObject noVids;

	/// <summary>
	/// Set in ProcessOpen and read by CheckAmount, SelectOK and Countdown, so none of these may run
	/// before the window has opened.
	/// </summary>
	private ResurrectMenuParams param;

	/// <summary>
	/// True from OpenStore until Resume, which keeps OnApplicationPause from starting FailSafe
	/// while the store overlay is up.
	/// </summary>
	private bool isPaused;

	protected override void Enable()
	{
		yesButton.inputAction += OnInputAction;
		buyButton.inputAction += OnInputAction;
		watchButton.inputAction += OnInputAction;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
		Messenger.addListener(GameMessageType.OnResumeResurrect, Resume);
		Messenger.addListener(GameMessageType.OnCloseCurrencyEarned, Resume);
		Messenger.addListener(GameMessageType.OnOpenCurrencyEarned, Pause);
		// Shows the potion count at enable time; Resume refreshes it after a possible purchase.
		potionCurrentLabel.text = string.Empty + GameManager.GetInstance().potions.GetAmount();
		potionCurrentLabel.Commit();
		VideoInventory.onInventoryUpdated += OnInventoryUpdated;
	}

	protected override void Disable()
	{
		yesButton.inputAction -= OnInputAction;
		buyButton.inputAction -= OnInputAction;
		watchButton.inputAction -= OnInputAction;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
		Messenger.removeListener(GameMessageType.OnResumeResurrect, Resume);
		Messenger.removeListener(GameMessageType.OnCloseCurrencyEarned, Resume);
		Messenger.removeListener(GameMessageType.OnOpenCurrencyEarned, Pause);
		VideoInventory.onInventoryUpdated -= OnInventoryUpdated;
	}

	/// <summary>
	/// Only the UP action does anything. Each release first stops the countdown and FailSafe, so
	/// nothing starts them again until Resume is called.
	/// </summary>
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			Pause();
			if (target == yesButton)
			{
				SelectOK();
			}
			else if (target == buyButton)
			{
				OpenStore();
			}
			else if (target == watchButton)
			{
				DoWatchVideo();
			}
		}
	}

	/// <summary>
	/// The selector's "OK" item confirms the same way the yes button does, but it does not stop the
	/// countdown first.
	/// </summary>
	private void OnSelectMenuItem(string itemId)
	{
		switch (itemId)
		{
		case "OK":
			SelectOK();
			break;
		}
	}

	private void SelectOK()
	{
		if (param.yesFunc != null)
		{
			param.yesFunc();
		}
	}

	private void OpenStore()
	{
		isPaused = true;
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu", new StoreMenuParams
		{
			closeFunc = Resume
		});
	}

	private void DoWatchVideo()
	{
		// The button stays visible only if PlayAvailableVideo returns true.
		watchButton.gameObject.SetActive(VideoInventory.PlayAvailableVideo());
	}

	private void OnInventoryUpdated(System.Collections.Generic.List<VideoProvider> results)
	{
	    Debug.Log("OnInventoryUpdated - results.Count:" + results.Count);

		// Showing the button needs at least one available provider and game-over videos turned on
		// in settings. For example, two results with the setting off still hide it.
		watchButton.gameObject.SetActive(results.Count > 0 && GameSettings.instance.definition.videoGameOver);
	}

	private void OnApplicationPause(bool isPause)
	{
		if (!isPause && !isPaused)
		{
			// Returning from the background restarts the countdown after 6 seconds in case no
			// resume message arrives, for example after an ad. While the store is open, its
			// closeFunc resumes instead.
			StartCoroutine("FailSafe");
		}
	}

	private IEnumerator FailSafe()
	{
		yield return new WaitForSeconds(6f);
		StartCoroutine("Countdown");
	}

	private void Pause()
	{
		StopCoroutine("FailSafe");
		StopCoroutine("Countdown");
	}

	public void Resume()
	{
		// Cancels the pending FailSafe and a running countdown so the countdown is not started
		// twice.
		StopCoroutine("FailSafe");
		StopCoroutine("Countdown");
		isPaused = false;
		CheckAmount();
		potionCurrentLabel.text = string.Empty + GameManager.GetInstance().potions.GetAmount();
		potionCurrentLabel.Commit();
		// The countdown starts again from 5, not from where it stopped.
		StartCoroutine("Countdown");
	}

	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (ResurrectMenuParams)parameters;
		potionCostLabel.text = string.Empty + param.potionCost;
		potionCostLabel.Commit();
		OnOpenComplete();
		CheckAmount();
		potionCostTopLabel.text = string.Empty + param.potionCost;
		potionCostTopLabel.Commit();
		// A video pays the potions this resurrect costs; AdColony's only zone is the upgrades'.
		VideoInventory.CheckForInventory(new System.Collections.Generic.List<VideoProvider>()
		{
			new VungleVideoProvider() { name = GameSettings.instance.definition.vungleVideoType, currency = "Potions", reward = param.potionCost },
			new FlurryVideoProvider() { videoType = GameSettings.instance.definition.flurryVideoType, currency = "Potions", reward = param.potionCost },
			new TapjoyVideoProvider() { currency = GameManager.GetInstance().potions.tapjoyID2 }
		});
		StartCoroutine("Countdown");
		yield break;
	}

	/// <summary>
	/// For example, with 3 potions and a cost of 5, the buy button is shown and the yes button
	/// hidden; with 5 potions, yes is shown and potionCostTop is hidden. The watch button is hidden
	/// in both cases, and only OnInventoryUpdated or DoWatchVideo can show it again.
	/// </summary>
	private void CheckAmount()
	{
        noVids.SetActive(GameSettings.instance.definition.videoGameOver);

        Vector3 pos = buyButton.transform.localPosition;
        // When game-over videos are on, the buy button moves further left, from x -11.6 to -23.2,
        // and UpdatePositions reapplies its layout.
        pos.x = GameSettings.instance.definition.videoGameOver ? -23.2f : -11.6f;
        buyButton.transform.localPosition = pos;
        buyButton.GetComponent<DefaultButton>().UpdatePositions();

		if (GameManager.GetInstance().potions.GetAmount() < param.potionCost)
		{
			watchButton.gameObject.SetActive(false);

			buyButton.gameObject.SetActive(true);
			yesButton.gameObject.SetActive(false);
		}
		else
		{
			watchButton.gameObject.SetActive(false);
			buyButton.gameObject.SetActive(false);

			yesButton.gameObject.SetActive(true);
			potionCostTop.SetActive(false);
		}
	}

	private IEnumerator Countdown()
	{
		GlobalSoundManager.GetInstance().PlayClip(resurrectCountdownClip);
		// Five steps of 0.9 seconds each make about 4.5 seconds before the timeout action runs.
		int count = 5;
		while (count > 0)
		{
			// isPaused is set only while the store is open, when the countdown is already
			// stopped, so this branch does not run; pausing is done by stopping the coroutine.
			if (isPaused)
			{
				yield return null;
				continue;
			}
			numLabel.text = string.Empty + count;
			numLabel.Commit();
			yield return new WaitForSeconds(0.9f);
			count--;
		}
		StopCoroutine("Countdown");
		// When waitFunc is set, it replaces the default of closing the window.
		if (param.waitFunc != null)
		{
			param.waitFunc();
		}
		else
		{
			CloseSelf();
		}
	}
}
