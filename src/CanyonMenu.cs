using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CanyonMenu : Window2
{
	public GameObject mainPanel;
	public CanyonTypePanel contentPanel;
	public GameObject coinsPanel;
	public GameObject menuElementPrefab;
	public GameObject itemContainer;
	public InputElement backButton;
	
	private float mainPanelInX;
	private float mainPanelOutX;
	private float coinsPanelInX;
	private float coinsPanelOutX;
	
	public ScrollArea scrollArea;

	public CanyonMenu()
	{
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		// Records the laid-out x as the "in" position, then parks the panel 37 units left so
		// AnimateIn can slide it back.
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX-37;
		mainPanel.transform.localPosition = new Vector3 (mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		coinsPanelInX = coinsPanel.transform.localPosition.x;
		// The coins panel is parked 30 units right, opposite to the main panel.
		coinsPanelOutX = coinsPanelInX + 30;
		coinsPanel.transform.localPosition = new Vector3 (coinsPanelOutX, coinsPanel.transform.localPosition.y, coinsPanel.transform.localPosition.z);

		// Offsets are captured before base.Start, so they exist before any open can animate.
		base.Start ();
	}

	protected override void Enable()
	{
		backButton.inputAction += OnInputAction;
		Messenger<int>.addListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
	}
	
	protected override void Disable()
	{
		backButton.inputAction -= OnInputAction;
		Messenger<int>.removeListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.SELECT) {
			if (target == backButton)
				WindowManager2.GetInstance().OpenWindow("MainMenu");
		}
	}
	
	public void OnSelect(CustomisableItem item)
	{
	}
	
	private void OnPurchaseItem(int itemId)
	{
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		DrawItems();
		// Items are drawn before the slide starts so the panel arrives already filled.
		yield return StartCoroutine(AnimateIn());
	}
	
	private void DrawItems()
	{
	}
	
	private void OrderItems() {
	}
	
	protected IEnumerator AnimateIn() {
		
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveTo(coinsPanel, iTween.Hash("x", coinsPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
		
		
		// Waits only on mainPanel's tween; both tweens last 0.3 seconds, so the coins panel
		// finishes at the same moment.
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}

		OnOpenComplete();
		
	}
	
	protected override IEnumerator ProcessClose()
	{		
		yield return StartCoroutine(AnimateOut());
	}
	
	protected IEnumerator AnimateOut() {

		contentPanel.Close ();
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(coinsPanel, iTween.Hash("x", coinsPanelOutX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
		
		
		while (iTween.Count(mainPanel) > 0) {
			yield return null;
		}

		// The terrain change is announced only after the slide-out ends, using the canyon id
		// stored in settings.
		Messenger<CanyonTypeItem>.postMessage(GameMessageType.OnChangeTerrain, GameManager.GetInstance().GetCanyonType(GameSettingsStore.GetInstance().currentSelectedCanyonId));
		
		OnCloseComplete();
	}
}
