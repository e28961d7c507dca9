/*
 * Drives the in-app store window. Each PurchaseButton shows the amount and live price of one IAP
 * and starts a purchase through StoreManager on release. It also listens to StoreManager's product
 * and purchase events to refresh its label. StoreMenu wires its own buttons and a MenuSelector to
 * close the window, open overlays for free rewards or code entry, or call a PurchaseButton's
 * DoPurchase. It refills its labels from GameSettings on every open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(InputElement))]
public class PurchaseButton : MonoBehaviour
{
	public tk2dTextMesh costText;
	public tk2dTextMesh amountText;
	public IAPManager.IAP type;

	/// <summary>
	/// Looks up the component on every access; RequireComponent keeps it present.
	/// </summary>
	public InputElement inputElement
	{
		get
		{
			return GetComponent<InputElement>();
		}
	}

	void Start()
	{
		if(amountText != null)
		{
			// The n0 format adds group separators and no decimals, so 12500 shows as "12,500" in
			// an English culture.
			amountText.text = string.Format("{0:n0}", IAPManager.GetIAPAmount(type));
			amountText.Commit();
		}

		UpdateState(null);
	}

	void OnEnable()
	{
		inputElement.inputAction += HandleInputAction;

		StoreManager.OnProductsUpdated += UpdateState;
		StoreManager.OnPurchaseFailed += HandlePurchaseFailed;
		StoreManager.OnPurchaseSuccess += HandlePurchaseSuccess;
	}

	private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action != InputElement.InputAction.UP)
			return;

		DoPurchase();
	}

	public void DoPurchase()
	{
		// Blocks a second purchase while one is pending. The flag and the "..." label are set only
		// when MakePurchase accepts the request.
		if(isPurchasing)
			return;

		if(StoreManager.instance.MakePurchase(IAPManager.GetIAP(type)))
		{
			costText.text = "...";
			costText.Commit();

			isPurchasing = true;
		}
	}

	private bool isPurchasing = false;

	private void EndPurchase(string message)
	{
		costText.text = message;
		costText.Commit();

		isPurchasing = false;
	}

	/// <summary>
	/// These handlers ignore which purchase ended, so any success or failure ends the pending state
	/// of every enabled PurchaseButton.
	/// </summary>
	private void HandlePurchaseFailed(StorePurchase purchase, string reason)
	{
		EndPurchase("...");
		UpdateState(null);
	}

	private void HandlePurchaseSuccess(StorePurchase purchase)
	{
		Debug.Log("HandlePurchaseSuccess()");
		// UpdateState runs after the flag is cleared, so when the product is known the "Bought!"
		// text is replaced by the price at once.
		EndPurchase("Bought!");
		UpdateState(null);
	}	

	void OnDisable()
	{
		inputElement.inputAction -= HandleInputAction;

		StoreManager.OnProductsUpdated -= UpdateState;
		StoreManager.OnPurchaseFailed -= HandlePurchaseFailed;
		StoreManager.OnPurchaseSuccess -= HandlePurchaseSuccess;
	}

	/// <summary>
	/// The signature matches OnProductsUpdated, but the products list is ignored and the product is
	/// fetched again. While a purchase is pending, a known product leaves the "..." label in place.
	/// An unknown product always shows "...".
	/// </summary>
	void UpdateState(List<StoreProduct> products)
	{
		StoreProduct product = StoreManager.instance.GetProduct(IAPManager.GetIAP(type));

		if(product == null)
		{
			costText.text = "...";
			costText.Commit();
		}
		else if(!isPurchasing)
		{
			costText.text = product.formattedPrice;
			costText.Commit();
		}
	}
}

public class StoreMenu : Window2 
{
	public InputElement coins1Button;
	public InputElement coins2Button;
	public InputElement coins3Button;
	public InputElement coins4Button;
	public tk2dTextMesh coins1Text;
	public tk2dTextMesh coins2Text;
	public tk2dTextMesh coins3Text;
	public tk2dTextMesh coins4Text;
	
	public InputElement potions1Button;
	public InputElement potions2Button;
	
	public InputElement unlockWeaponsButton;
	public InputElement unlockArmourButton;
	
	public tk2dTextMesh potions1Text;
	public tk2dTextMesh potions2Text;
	
	public InputElement freeCoinsButton;
	public InputElement freePotionsButton;
	public InputElement redeemCodeButton;
	
	public InputElement closeButton;
	
	public MenuSelector menuSelector;
	
	private StoreMenuParams param;
		
	public GameObject errorLabel;
	
	public tk2dTextMesh freeCoinsText;
	public tk2dTextMesh freePotionsText;
	
	protected override void Enable()
	{
		// The coin buttons are subscribed here, but OnInputAction ignores them because their own
		// PurchaseButton handles the press. The potion and unlock buttons are reached only through
		// the menu selector.
		coins1Button.inputAction += OnInputAction;
		coins2Button.inputAction += OnInputAction;
		coins3Button.inputAction += OnInputAction;
		coins4Button.inputAction += OnInputAction;
		
		freeCoinsButton.inputAction += OnInputAction;
		closeButton.inputAction += OnInputAction;
		
		freePotionsButton.inputAction += OnInputAction;
		redeemCodeButton.inputAction += OnInputAction;
		
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
		StoreManager.OnPurchaseFailed += OnPurchaseFailed;
	}
	
	protected override void Disable()
	{
		coins1Button.inputAction -= OnInputAction;
		coins2Button.inputAction -= OnInputAction;
		coins3Button.inputAction -= OnInputAction;
		coins4Button.inputAction -= OnInputAction;
		
		freeCoinsButton.inputAction -= OnInputAction;
		closeButton.inputAction -= OnInputAction;
		
		freePotionsButton.inputAction -= OnInputAction;
		redeemCodeButton.inputAction -= OnInputAction;
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
		StoreManager.OnPurchaseFailed -= OnPurchaseFailed;
	}
	
	/// <summary>
	/// Shown for any failed purchase and hidden again by ProcessOpen.
	/// </summary>
	private void OnPurchaseFailed(StorePurchase purchase, string reason)
	{
		errorLabel.SetActive(true);
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if(action != InputElement.InputAction.UP)
			return;
		
		if(target == closeButton)
		{
			// The optional close callback from the open parameters runs before the window closes.
			// A null param skips it.
			if(param != null && param.closeFunc != null)
			{
				param.closeFunc();
			}
			CloseSelf();
		}
		else if(target == freeCoinsButton)
		{
			DoFreeCoins();
		}
		else if(target == freePotionsButton)
		{
			DoFreePotions();
		}
		else if(target == redeemCodeButton)
		{
			DoRedeemCode();
		}
	}
	
	private void OnSelectMenuItem(string itemId)
	{
		switch(itemId)
		{
		case "Back":
		case "Close":
			if(param != null && param.closeFunc != null)
			{
				param.closeFunc();
			}
			CloseSelf();
			break;
		case "Coins1":
			// GetComponent returns null if the button has no PurchaseButton, and this call would
			// then throw.
			coins1Button.GetComponent<PurchaseButton>().DoPurchase();
			
			break;
		case "Coins2":
			coins2Button.GetComponent<PurchaseButton>().DoPurchase();

			break;
		case "Coins3":
			coins3Button.GetComponent<PurchaseButton>().DoPurchase();
			
			break;
		case "Coins4":
			coins4Button.GetComponent<PurchaseButton>().DoPurchase();

			break;	
		case "Potions1":
			potions1Button.GetComponent<PurchaseButton>().DoPurchase();
			break;	
		case "Potions2":
			potions2Button.GetComponent<PurchaseButton>().DoPurchase();
			break;
		case "UnlockWeapons":
			unlockWeaponsButton.GetComponent<PurchaseButton>().DoPurchase();
			break;
		case "UnlockArmour":
			unlockArmourButton.GetComponent<PurchaseButton>().DoPurchase();
			break;
		case "FreeCoins":			
			DoFreeCoins();
			break;
		case "FreePotions":			
			DoFreePotions();
			break;
		case "RedeemCode":
			DoRedeemCode();
			break;
		}
	}
	
	private void DoFreeCoins()
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("GetFreeCoinsMenu");
	}
	
	private void DoFreePotions()
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("EmailSubscribeMenu");
	}
	
	private void DoRedeemCode()
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("RedeemCodeMenu");
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		// This is a direct cast, so parameters of another type throw InvalidCastException. A null
		// value gives a null param, which the close paths handle.
		param = (StoreMenuParams)parameters;
		errorLabel.SetActive(false);
		
		{
			coins1Text.text = GameSettings.instance.definition.storeCoins1.ToString();
			coins1Text.Commit();
			
			coins2Text.text = GameSettings.instance.definition.storeCoins2.ToString();
			coins2Text.Commit();
			
			coins3Text.text = GameSettings.instance.definition.storeCoins3.ToString();
			coins3Text.Commit();
			
			coins4Text.text = GameSettings.instance.definition.storeCoins4.ToString();
			coins4Text.Commit();
			
			potions1Text.text = GameSettings.instance.definition.storePotions1.ToString();
			potions1Text.Commit();
			
			potions2Text.text = GameSettings.instance.definition.storePotions2.ToString();
			potions2Text.Commit();
			
			freeCoinsText.text = GameSettings.instance.definition.freeCoinsButtonText.ToUpper();
			freeCoinsText.Commit();
			
			freePotionsText.text = GameSettings.instance.definition.freePotionsButtonText.ToUpper();
			freePotionsText.Commit();
			
			freeCoinsButton.gameObject.SetActive(GameSettings.instance.definition.freeCoinsEnabled);
			freePotionsButton.gameObject.SetActive(GameSettings.instance.definition.freePotionsEnabled);
			
			// Unlock offers are hidden once the player owns everything in that category.
			unlockWeaponsButton.gameObject.SetActive(!GameManager.GetInstance().hasPurchasedAllWeapons);
			unlockArmourButton.gameObject.SetActive(!GameManager.GetInstance().hasPurchasedAllArmour);
		}
	
		// The coroutine finishes in its first step, with no frame waits before OnOpenComplete.
		OnOpenComplete();
		yield break;
	}
}
