/*
 * Shows one customisable item in a panel that slides in from the side, and lets the player unlock
 * it with coins or go on to the gear-up menu once it is unlocked. Start takes the placed x as the
 * shown position and parks the panel 35 units to the left. Open fills the labels and image from
 * the item and tweens the panel to the shown position, and Close tweens it back. The buy/select
 * button acts on item.isLocked, and UpdatePurchasedState keeps its label and the cost display in
 * step after a purchase.
 */
using System;
using UnityEngine;

public class CanyonTypePanel : MonoBehaviour
{
	public tk2dTextMesh titleLabel;

	public tk2dTextMesh promo1Label;

	public tk2dTextMesh promo2Label;

	public InputElement closeButton;

	public DefaultButton buySelectButton;

	public UICurrencyText costLabel;

	private float panelInPosX;

	private float panelOutPosX;

	private CustomisableItem item;

	public GeekSprite mainImage;

	private void Start()
	{
		panelOutPosX = base.transform.localPosition.x;
		// The hidden x sits 35 units left of the placed x, so a panel placed at 100 is hidden at
		// 65.
		panelInPosX = panelOutPosX - 35f;
		base.transform.localPosition = new Vector3(panelInPosX, base.transform.localPosition.y, base.transform.localPosition.z);
	}

	private void OnEnable()
	{
		closeButton.inputAction += OnInputAction;
		buySelectButton.inputElement.inputAction += OnInputAction;
	}

	private void OnDisable()
	{
		closeButton.inputAction -= OnInputAction;
		buySelectButton.inputElement.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP)
		{
			if (target == closeButton)
			{
				Close();
			}
			else if (target == buySelectButton.inputElement)
			{
				// Open must run before this button is handled, because the item is read here.
				if (item.isLocked)
				{
					if (GameManager.GetInstance().CanAfford(item, ItemCostType.COINS))
					{
						if (GameManager.GetInstance().PurchaseItem(item, ItemCostType.COINS))
						{
							UpdatePurchasedState();
						}
					}
					else
					{
						// With too few coins, the store opens as an overlay on the Alerts window
						// manager.
						WindowManager2.GetInstance("Alerts").OpenWindowOverlay("StoreMenu");
					}
				}
				else
				{
					WindowManager2.GetInstance().OpenWindow("GearUpMenu");
				}
			}
		}
	}

	private void UpdatePurchasedState()
	{
		costLabel.gameObject.SetActive(item.isLocked);
		buySelectButton.mainText.text = ((!item.isLocked) ? "PLAY" : "UNLOCK");
		buySelectButton.mainText.Commit();
	}

	public void Open(CustomisableItem item)
	{
		this.item = item;
		titleLabel.text = item.name.ToUpper();
		titleLabel.Commit();
		if (item.costs.Length > 0)
		{
			costLabel.UpdateValue(item.costs[0].val);
		}
		mainImage.SwapSprite(new GeekSpriteReference("CanyonIconManager", "ICON_" + item.name));
		UpdatePurchasedState();
		iTween.MoveTo(base.gameObject, iTween.Hash("x", panelOutPosX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
	}

	public void Close()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash("x", panelInPosX, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInExpo));
	}
}
