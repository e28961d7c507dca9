using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers every purchase seen (in PlayerPrefs, so a replayed receipt is caught after a restart)
/// and checks receipts with the validation server.
/// </summary>
public class StoreValidation<T> where T : StorePurchase
{
	public event Action<T> OnValidation;

	private readonly List<T> queue = new List<T>();

	public bool Exists(T purchase)
	{
		return PlayerPrefs.GetInt("StoreValidation_" + purchase.GenerateUniqueHash(), 0) == 1;
	}

	public void Add(T purchase, bool external)
	{
		PlayerPrefs.SetInt("StoreValidation_" + purchase.GenerateUniqueHash(), 1);
		PlayerPrefs.Save();
		if (external)
		{
			queue.Add(purchase);
		}
	}

	/// <summary>
	/// Sends the queued receipts. A server that cannot be reached accepts the purchase rather than
	/// lose it; a server's answer decides.
	/// </summary>
	public void Process()
	{
		foreach (T purchase in queue)
		{
			AuthWWW www = new AuthWWW(GameSettings.instance.buildSettings.receiptValidationUrl, GameSettings.instance.buildSettings.projectKey);
			www.form.Add("receipt", purchase.rawReceipt);
			www.Send(result =>
			{
				purchase.SetReceiptValidationReponse(result.json ?? new JSONWrapper(), result.error != null && !result.error.IsControlledError());
				if (OnValidation != null)
				{
					OnValidation(purchase);
				}
			});
		}
		queue.Clear();
	}
}
