/*
 * Canyon selection window that slides its main and coins panels in when opened and out when
 * closed. On open it builds one entry per canyon type, sorts them and sizes the scroll area.
 * Entries report clicks through OnSelect, and purchases arrive by message. Both paths record the
 * chosen canyon in GameSettingsStore, and closing posts that canyon as the new terrain. The x
 * positions saved in Start are the slide targets that AnimateIn and AnimateOut use.
 */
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

	List<CanyonMenuElement> itemDispList = new List<CanyonMenuElement>();

	public CanyonMenu()
	{
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		// The panels' editor positions count as on-screen. Each panel is pushed off before the
		// first frame: the main panel 37 units left and the coins panel 30 units right.
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX-37;
		mainPanel.transform.localPosition = new Vector3 (mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		coinsPanelInX = coinsPanel.transform.localPosition.x;
		coinsPanelOutX = coinsPanelInX + 30;
		coinsPanel.transform.localPosition = new Vector3 (coinsPanelOutX, coinsPanel.transform.localPosition.y, coinsPanel.transform.localPosition.z);

		base.Start ();
	}

	protected override void Enable()
	{
		backButton.inputAction += OnInputAction;
		// The back button and purchase listeners exist only while the window is enabled. Disable
		// removes both.
		Messenger<int>.addListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
	}
	
	protected override void Disable()
	{
		backButton.inputAction -= OnInputAction;
		Messenger<int>.removeListener(GameMessageType.OnPurchaseItem, OnPurchaseItem);
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// Only a release on the back button acts, and it returns to the main menu.
		if (action == InputElement.InputAction.UP) {
			if (target == backButton)
				WindowManager2.GetInstance().OpenWindow("MainMenu");
		}
	}
	
	public void OnSelect(CustomisableItem item)
	{
		// Details open only while no alert window is showing; an unlocked canyon is chosen at once.
		if (WindowManager2.GetInstance("Alerts").currentWindow == null)
		{
			contentPanel.Open(item);
			if (!item.isLocked)
			{
				Choose(item as CanyonTypeItem);
			}
		}
	}
	
	/// <summary>
	/// The run starts at the chosen canyon's first level.
	/// </summary>
	private void Choose(CanyonTypeItem item)
	{
		GameSettingsStore.GetInstance().currentSelectedCanyonId = item.id;
		GameSettingsStore.GetInstance().startingLevelId = item.levels[0].id;
	}
	
	/// <summary>
	/// A purchase unlocks the matching entry's display and selects that canyon straight away.
	/// </summary>
	private void OnPurchaseItem(int itemId)
	{
		foreach (CanyonMenuElement itemDisp in itemDispList)
		{
			if (itemDisp.item.id == itemId)
			{
				itemDisp.UpdateLockedState();
				Choose(itemDisp.item as CanyonTypeItem);
			}
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		DrawItems();
		// The entries are built before the slide-in begins, so the panel arrives already filled.
		yield return StartCoroutine(AnimateIn());
	}
	
	private void DrawItems()
	{
		foreach (CanyonTypeItem item in GameManager.GetInstance().canyonTypes)
		{
			GameObject menuObject = Instantiate(menuElementPrefab) as GameObject;
			menuObject.transform.parent = itemContainer.transform;
			menuObject.transform.localScale = menuElementPrefab.transform.localScale;
			CanyonMenuElement itemDisp = menuObject.GetComponent<CanyonMenuElement>();
			itemDispList.Add(itemDisp);
			itemDisp.InitDisplay(this, item);
		}
		OrderItems();

		// Each entry sits 9 units below the previous one; the content is as tall as the list.
		scrollArea.contentExtents.height = 9.0f * itemDispList.Count * scrollArea.transform.lossyScale.y;
		// With 5 entries and a lossy y scale of 1, the height is 45 and y is -45, so the content
		// reaches down from its top.
		scrollArea.contentExtents.y = -(scrollArea.contentExtents.height);
	}
	
	/// <summary>
	/// Lays the entries out by orderWeight, then id, as GearUpMenu orders its items.
	/// </summary>
	private void OrderItems() {
		// The sort is ascending by orderWeight, and ties go to the lower id.
		itemDispList.Sort(delegate(CanyonMenuElement o1, CanyonMenuElement o2)
		{
			if (o1.item.orderWeight == o2.item.orderWeight)
				return o1.item.id.CompareTo(o2.item.id);
			else
				return o1.item.orderWeight.CompareTo(o2.item.orderWeight);
		});
		for (int i = 0; i < itemDispList.Count; i++)
		{
			// Entry i sits at y = -9*i, so the third entry is at -18. That matches the 9-unit row
			// height used for the scroll extents.
			itemDispList[i].transform.localPosition = new Vector3(0.0f, -9.0f * i, 0.0f);
		}
	}
	
	protected IEnumerator AnimateIn() {
		
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveTo(coinsPanel, iTween.Hash("x", coinsPanelInX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
		
		
		// Only the main panel's tween is polled. Both tweens run 0.3 seconds, so they finish
		// together.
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

		// The terrain message goes out only after the slide-out. It uses the canyon id last stored
		// by Choose or by earlier settings.
		Messenger<CanyonTypeItem>.postMessage(GameMessageType.OnChangeTerrain, GameManager.GetInstance().GetCanyonType(GameSettingsStore.GetInstance().currentSelectedCanyonId));
		
		OnCloseComplete();
	}
}
