/*
 * Base store class that keeps the product list and purchase records and broadcasts store outcomes
 * through static events. The static constructor creates the single instance as a
 * StoreManagerGoogle component on a new GameObject. Init must supply products before GetProduct,
 * GetProductIds or RaiseUpdateEvent are used. Purchase and restore methods here return false or do
 * nothing and are virtual, so subclasses report results through the protected Raise methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreManager : StaticScript
{
	// -- fields

	public static event Action<StorePurchase> OnPurchaseSuccess = delegate { };
	/// <summary>
	/// Each event starts with an empty delegate, so raising it with no subscribers does not throw.
	/// </summary>
	public static event Action<StorePurchase, string> OnPurchaseFailed = delegate { };
	public static event Action OnRestorePurchasesSuccess = delegate { };
	public static event Action OnRestorePurchasesFailed = delegate { };
	public static event Action<List<StoreProduct>> OnProductsUpdated = delegate { };
	public static event Action<List<StorePurchase>> OnExistingPurchasesUpdated = delegate { };

	protected List<StoreProduct> products;
	protected List<StorePurchase> existingPurchases;

	public static readonly StoreManager instance;
	public static bool forceDisableValidation;

	/// <summary>
	/// forceDisableValidation turns both validation checks off regardless of the game settings.
	/// </summary>
	public static bool useExternalReceiptValidation { get { return forceDisableValidation ? false : GameSettings.instance.definition.usePurchaseValidationExternal; } }
	public static bool useLocalDuplicateValidation { get { return forceDisableValidation ? false : GameSettings.instance.definition.usePurchaseValidationLocalDuplication; } }

	// -- methods

	static StoreManager()
	{
		instance = new GameObject("StoreManager").AddComponent<StoreManagerGoogle>();
	}

	public virtual void Init(List<StoreProduct> products)
	{
		this.products = products;
	}

	protected override void Awake()
	{
		base.Awake();

		gameObject.name = GetType().Name;
	}

	protected virtual void Start()
	{
		// Start handles the first session directly; later sessions arrive through the onNewSession
		// subscription made in OnEnable.
		HandleNewSession();
	}

	protected virtual void OnEnable()
	{
		SessionHandler.onNewSession += HandleNewSession;
	}

	protected virtual void OnDisable()
	{
		SessionHandler.onNewSession -= HandleNewSession;
	}

	protected virtual void HandleNewSession()
	{
	}

	public virtual bool CanMakePurchases()
	{
		return false;
	}

	public virtual bool MakePurchase(string id)
	{
		var product = GetProduct(id);
		// An unknown id yields false without calling the overload.
		return product == null ? false : MakePurchase(product);
	}

	public virtual bool MakePurchase(StoreProduct product)
	{
		return false;
	}

	public virtual bool CanRestorePurchases()
	{
		return false;
	}

	public virtual void RestorePurchases()
	{
	}

	protected void RaiseUpdateEvent()
	{
		OnProductsUpdated(products);
	}

	protected void RaisePurchaseSuccessEvent(StorePurchase purchase)
	{
		// Counts successful purchases in PlayerPrefs before subscribers are notified, so a stored
		// 2 becomes 3.
		PlayerPrefs.SetInt("GB_PurchaseCount", PlayerPrefs.GetInt("GB_PurchaseCount", 0) + 1);
		OnPurchaseSuccess(purchase);
	}

	protected void RaisePurchaseFailedEvent(StorePurchase purchase, string reason)
	{
		OnPurchaseFailed(purchase, reason);
	}

	protected void RaiseRestorePurchasesSuccessEvent()
	{
		OnRestorePurchasesSuccess();
	}

	protected void RaiseRestorePurchasesFailedEvent()
	{
		OnRestorePurchasesFailed();
	}

	protected void RaiseExistingPurchasesUpdatedEvent()
	{
		OnExistingPurchasesUpdated(existingPurchases);
	}

	public StoreProduct GetProduct(string id)
	{
		return products.Find((product) => {
			return product.id == id;
		});
	}

	public string[] GetProductIds()
	{
		var ids = new string[products.Count];
		int i = 0;
		foreach(var product in products)
		{
			ids[i++] = product.id;
		}
		return ids;
	}
}
