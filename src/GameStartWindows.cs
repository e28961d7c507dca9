/*
 * Registers every window under the name it is opened by, each with a set-up delegate that wires
 * the built window: gamepad selector points, purchase buttons, placeholder texts and parent
 * changes. Element registers list-element prefabs the same way, as factories that build a fresh
 * GameObject, add and wire the component, then run the optional set-up. Purchase, Under and Points
 * are the shared steps the set-ups call. The point ids given here are the ids the menus switch on,
 * such as Play, GearUp, Canyon and Store in MainMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window prefabs, each registered under the name the code opens it by, and the list element
/// prefabs the menus fill their lists with.
/// </summary>
public static partial class GameStart
{
	private static void RegisterWindows()
	{
		Window<MainMenu>("MainMenu", delegate(MainMenu menu)
		{
			// MainMenu.OnSelectMenuItem switches on these same four ids, so renaming one here
			// breaks that menu's gamepad selection.
			Points(menu.menuSelector, "Play", menu.playButton, "GearUp", menu.gearUpButton, "Canyon", menu.canyonButton, "Store", menu.storeButton);
			Label(Child(menu.transform, "rankCaption"), "RANK");
			Add<DallenexRankDisplay>(Label(Child(menu.transform, "rank"), string.Empty).gameObject);
		});
		Window<StoreMenu>("StoreMenu", delegate(StoreMenu menu)
		{
			// Each coin and potion pack gets a PurchaseButton for its IAP type, with the pack's
			// amount text set beside its cost text.
			Purchase(menu.coins1Button, menu.coins1Text, IAPManager.IAP.SMALL_COINS);
			Purchase(menu.coins2Button, menu.coins2Text, IAPManager.IAP.MEDIUM_COINS);
			Purchase(menu.coins3Button, menu.coins3Text, IAPManager.IAP.LARGE_COINS);
			Purchase(menu.coins4Button, menu.coins4Text, IAPManager.IAP.HUGE_COINS);
			Purchase(menu.potions1Button, menu.potions1Text, IAPManager.IAP.SMALL_POTIONS);
			Purchase(menu.potions2Button, menu.potions2Text, IAPManager.IAP.LARGE_POTIONS);
			// The unlock buttons have no amount label, so their amountText is null.
			Purchase(menu.unlockWeaponsButton, null, IAPManager.IAP.UNLOCK_WEAPONS);
			Purchase(menu.unlockArmourButton, null, IAPManager.IAP.UNLOCK_ARMOUR);
			Points(menu.menuSelector, "Coins1", menu.coins1Button, "Coins2", menu.coins2Button, "Coins3", menu.coins3Button, "Coins4", menu.coins4Button,
				"Potions1", menu.potions1Button, "Potions2", menu.potions2Button, "UnlockWeapons", menu.unlockWeaponsButton, "UnlockArmour", menu.unlockArmourButton,
				"FreeCoins", menu.freeCoinsButton, "FreePotions", menu.freePotionsButton, "RedeemCode", menu.redeemCodeButton, "Close", menu.closeButton);
			menu.errorLabel.AddComponent<tk2dTextMesh>().text = "PURCHASE FAILED";
		});
		Window<ResurrectMenu>("ResurrectMenu", delegate(ResurrectMenu menu)
		{
			Points(menu.menuSelector, "OK", menu.yesButton);
		});
		Window<GameOverMenu>("GameOverMenu", null);
		Window<PauseMenu>("PauseMenu", delegate(PauseMenu menu)
		{
			menu.tiltButtons = new DefaultToggleSensitivityButton[3];
			// Index i is both the child looked up and the tilt stored: tiltLowButton gets 0,
			// tiltMediumButton 1 and tiltHighButton 2, so the array length 3 must match names.
			string[] names = { "tiltLowButton", "tiltMediumButton", "tiltHighButton" };
			for (int i = 0; i < 3; i++)
			{
				menu.tiltButtons[i] = (DefaultToggleSensitivityButton)Part(typeof(DefaultToggleSensitivityButton), menu.transform, names[i]);
				menu.tiltButtons[i].tilt = i;
			}
		});
		Window<Tutorial1Menu>("Tutorial1Menu", delegate(Tutorial1Menu menu)
		{
			Points(menu.menuSelector, "OK", menu.resumeButton);
		});
		Window<Tutorial1bMenu>("Tutorial1bMenu", delegate(Tutorial1bMenu menu)
		{
			Points(menu.menuSelector, "OK", menu.resumeButton);
		});
		Window<Tutorial2Menu>("Tutorial2Menu", delegate(Tutorial2Menu menu)
		{
			Points(menu.menuSelector, "OK", menu.resumeButton);
		});
		Window<AlertMenu>("AlertMenu", null);
		Window<AlertGainedCurrencyMenu>("AlertGainedCurrencyMenu", null);
		Window<EmailSubscribeMenu>("EmailSubscribeMenu", delegate(EmailSubscribeMenu menu)
		{
			Under(menu.contentPanel0, menu.titleLabel, menu.messageLabel, menu.emailInput, menu.ageInput, menu.subscribeButton, menu.closeButton);
			Under(menu.contentPanel1, menu.c1_emailLabel, menu.c1_okButton, menu.c1_backButton);
			Under(menu.contentPanel2, menu.c2_messageLabel, menu.c2_okButton);
			// Panel 0 shows first; the parts that Under moved below panels 1 and 2 hide with them.
			menu.contentPanel1.SetActive(false);
			menu.contentPanel2.SetActive(false);
			menu.emailInput.type = DallenexUITextField.ValidationType.EMAIL;
			menu.emailInput.textMesh.text = "EMAIL";
			menu.ageInput.type = DallenexUITextField.ValidationType.NUMERIC;
			menu.ageInput.textMesh.text = "AGE";
			menu.ageInput.minLength = 1;
		});
		Window<EmailSubscribeResultMenu>("EmailSubscribeResultMenu", null);
		Window<RedeemCodeMenu>("RedeemCodeMenu", delegate(RedeemCodeMenu menu)
		{
			menu.codeInput.textMesh.text = "CODE";
		});
		Window<GetFreeCoinsMenu>("GetFreeCoinsMenu", delegate(GetFreeCoinsMenu menu)
		{
			// GetFreeCoinsMenu clones this prefab once per offer; the FreeCoinsButton factory is
			// registered by Element further down.
			menu.buttonPrefab = ((GameObject)Resources.Load("FreeCoinsButton")).GetComponent<FreeCoinsButton>();
		});
		Window<GearUpMenu>("GearUpMenu", delegate(GearUpMenu menu)
		{
			// One info panel and one selector, as in the editor: the duplicates leave the prefab.
			menu.gearInfoPanel.transform.parent = null;
			menu.gearInfoPanel = menu.contentPanel;
			menu.menuSelector.transform.parent = null;
			menu.menuSelector = menu.contentPanel.menuSelector;
			// The panel's own selector is moved under the menu itself, so it no longer hides or
			// moves with the content panel.
			menu.menuSelector.transform.parent = menu.transform;
			// The multiplier labels go under maxEquipInfo so they show and hide with it.
			menu.contentPanel.nextMultiplierLabel.transform.parent = menu.contentPanel.maxEquipInfo.transform;
			menu.contentPanel.nextMultiplierNumLabel.transform.parent = menu.contentPanel.maxEquipInfo.transform;
			// No item is shown yet, so there is nothing to buy until one opens the panel.
			menu.contentPanel.buySelectButton.gameObject.SetActive(false);
			// The store's unlock purchases, shown for a locked item.
			Purchase((InputElement)Button(menu.contentPanel.unlockWeaponsNowButton, typeof(InputElement)), null, IAPManager.IAP.UNLOCK_WEAPONS);
			Purchase((InputElement)Button(menu.contentPanel.unlockArmourNowButton, typeof(InputElement)), null, IAPManager.IAP.UNLOCK_ARMOUR);
			menu.tokensInfo.gameObject.SetActive(false);
			Wire(Add<CoinPanel>(menu.coinsPanel));
			menu.menuElementPrefab = (GameObject)Resources.Load("GearMenuElement");
			menu.gearTypeMenu.buttons = new List<GearTypeButton>();
			// This order, hands first and jetpack last, becomes the order of gearTypeMenu.buttons
			// rather than ItemType's declared order; each child is found by the type's name, e.g.
			// LEFT_HAND.
			foreach (ItemType type in new ItemType[] { ItemType.LEFT_HAND, ItemType.RIGHT_HAND, ItemType.HEAD, ItemType.TORSO, ItemType.ARMS, ItemType.LEGS, ItemType.JETPACK })
			{
				GearTypeButton button = (GearTypeButton)Part(typeof(GearTypeButton), menu.gearTypeMenu.transform, type.ToString());
				button.itemType = type;
				// The new-unlock badge: its own sprite, hidden, with its count on it.
				button.star = Add<GeekSprite>(Child(button.transform, "star"));
				// The count label sits under the star, so hiding the star hides the label too.
				button.starLabel.transform.parent = button.star.transform;
				button.star.gameObject.SetActive(false);
				menu.gearTypeMenu.buttons.Add(button);
			}
			menu.scrollArea.content = menu.itemContainer.transform;
			// The item list's highlight is the menu's own (GearUpMenu.Highlight).
			Points(menu.menuSelector, "GearType", menu.gearTypeMenu, "ItemList", menu, "MainPanel", menu.contentPanel, "MainPanelClose", menu.contentPanel.closeButton,
				"Coins", menu.coinsPanel.transform, "Next", menu.nextButton, "Back", menu.backButton);
		});
		// The runner's armour is painted from these (Character.RefreshOutfit).
		foreach (string part in new string[] { "Helmet", "ChestPlate", "Gauntlets", "Greaves" })
		{
			// Each part gets two keys with blank textures, e.g. Armour/Helmet at 128 by 128 and
			// Armour/Helmet_LO at 64 by 64.
			Resources.Add("Armour/" + part, () => new Texture2D(128, 128));
			Resources.Add("Armour/" + part + "_LO", () => new Texture2D(64, 64));
		}
		// Registered as CanyonMenu3, the name MainMenu opens; it gets the same coin panel, element
		// prefab and scroll content wiring as GearUpMenu.
		Window<CanyonMenu>("CanyonMenu3", delegate(CanyonMenu menu)
		{
			Wire(Add<CoinPanel>(menu.coinsPanel));
			menu.menuElementPrefab = (GameObject)Resources.Load("CanyonMenuElement");
			menu.scrollArea.content = menu.itemContainer.transform;
		});
		Element<GearMenuElement>("GearMenuElement", delegate(GearMenuElement element)
		{
			element.upgradePanels = new List<GeekSprite>();
			// Four upgrade panels are taken from the children upgrade0 to upgrade3 and kept in
			// that index order.
			for (int i = 0; i < 4; i++)
			{
				element.upgradePanels.Add(Add<GeekSprite>(Child(element.transform, "upgrade" + i)));
			}
		});
		Element<CanyonMenuElement>("CanyonMenuElement");
		Element<FreeCoinsButton>("FreeCoinsButton", delegate(FreeCoinsButton button)
		{
			button.currency.icon = Add<GeekSprite>(Child(button.currency.transform, "icon"));
		});
	}

	/// <summary>
	/// Registers a factory under name. Each call builds a new GameObject of that name, adds and
	/// wires T, runs setUp only when one was given, and returns the object.
	/// </summary>
	private static void Element<T>(string name, Action<T> setUp = null) where T : Component
	{
		Resources.Add(name, delegate
		{
			T element = Wire(Add<T>(new GameObject(name)));
			if (setUp != null)
			{
				setUp(element);
			}
			return element.gameObject;
		});
	}

	/// <summary>
	/// The cost text is the first tk2dTextMesh that GetComponentInChildren finds on the button or
	/// below it; amountText may be null.
	/// </summary>
	private static void Purchase(InputElement button, tk2dTextMesh amountText, IAPManager.IAP type)
	{
		PurchaseButton purchase = Add<PurchaseButton>(button.gameObject);
		purchase.costText = button.GetComponentInChildren<tk2dTextMesh>();
		purchase.amountText = amountText;
		purchase.type = type;
	}

	/// <summary>
	/// A panel's parts under it, so they show and hide with it.
	/// </summary>
	private static void Under(GameObject panel, params Component[] parts)
	{
		// Setting parent keeps each part's world position, so parts stay in place but now follow
		// the panel's active state.
		foreach (Component part in parts)
		{
			part.transform.parent = panel.transform;
		}
	}

	/// <summary>
	/// The gamepad's stops in a window: each id at its button.
	/// </summary>
	private static void Points(MenuSelector selector, params object[] points)
	{
		// Reads the arguments in pairs, an id string and then a Component: ("OK", yesButton) adds
		// one point OK at that button. Every point is LEFT type, with leftPos set to the
		// component's transform and coreObj set to its GameObject, which GearUpMenuSelector reads
		// components from.
		for (int i = 0; i < points.Length; i += 2)
		{
			Transform button = ((Component)points[i + 1]).transform;
			selector.AddPoint(new MenuSelectorPoint() { id = (string)points[i], type = MenuSelectorPointType.LEFT, leftPos = button, coreObj = button.gameObject });
		}
	}
}
