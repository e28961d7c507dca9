/*
 * Holds one currency amount, loaded lazily from PlayerPrefs and written back on every change. The
 * field starts at -2, meaning not yet loaded. GetAmount then reads storage and falls back to
 * defaultAmount when nothing is saved. Spending, adding and setting all end in CommitAmount, which
 * saves the value and raises onUpdateAmount with the old amount, the new amount and an instant
 * flag.
 */
using System;
using System.Text;
using UnityEngine;

/** A single currency.
*/
public class Currency
{    
	public string name = string.Empty;
	public int dataId;
    public int defaultAmount;

	// Tapjoy currency ids
	public string tapjoyID1 = string.Empty;
	public string tapjoyID2 = string.Empty;

	// The sponsorpay currency id
	public string sponsorPayID = string.Empty;    

	private int dataVersion = 2;
	private int amount = -2;

	public event Action<int, int, bool> onUpdateAmount;

    public Currency(int defaultAmount)
    {
        this.defaultAmount = defaultAmount;
    }
	public void ResetAmount()
	{
		SetAmount(defaultAmount, true);
	}

	//========================================================
	// Spending
	//========================================================

	public bool CanSpend(int spendAmount)
	{
		// Compares against the field as it stands, which holds -2 until GetAmount has loaded it.
		return spendAmount <= amount;
	}
	public bool SpendAmount(int spendAmount)
	{
	    return SpendAmount(spendAmount, false);
	}
	public bool SpendAmount(int spendAmount, bool isForceSpend)
	{
		// A forced spend may exceed the balance and is clamped to zero: holding 5 and
		// force-spending 8 leaves 0 and raises (5, 0, false).
		if (spendAmount <= amount || isForceSpend)
		{       	
			int oldAmount = amount;

			amount -= spendAmount;
			if(amount < 0)
				amount = 0;

			CommitAmount(oldAmount, false);
			return true;
		}
		return false;
	}

	//========================================================
	// Adding
	//========================================================

	public void AddAmount(int addAmount)
	{	
		UnityEngine.Debug.Log("---AddAmount(" + amount + ")");
		// GetAmount loads the saved value first, so the addition applies to the stored balance.
		int oldAmount = GetAmount();
		amount += addAmount;
		CommitAmount(oldAmount, false);
	}

	//========================================================
	// Setting
	//========================================================
    //Returns the coin count in game
	public int GetAmount()
	{
		if (amount == -2)
		{
			amount = GetStoredAmount();
			if (amount == -1)
				amount = defaultAmount;
		}
		return amount;
	}

	public void SetAmount(int newAmount, bool isInstant)
	{
		int oldAmount = amount;
		amount = newAmount;
		CommitAmount(oldAmount, isInstant);
	}

    private void CommitAmount(int oldAmount, bool isInstant)
    {
        SetStoredAmount(amount);

        if (onUpdateAmount != null) onUpdateAmount(oldAmount, amount, isInstant);
    }

	//========================================================
	// Prefs
	//========================================================
	private int GetStoredAmount()
	{
		// The key joins "data", dataId, "_" and dataVersion, so dataId 1 gives data1_2.
		string dataString = PlayerPrefs.GetString("data" + dataId + "_" + dataVersion, string.Empty);
		if (dataString != string.Empty)
		{
			Encoding encoding = Encoding.UTF8;
			byte[] base64Data = Convert.FromBase64String(dataString);

			string base64DecodedString1 = encoding.GetString(base64Data);
			// Strips the leading g and trailing ! that SetStoredAmount added; the next Substring
			// strips the *.
			byte[] base64Data2 = Convert.FromBase64String(base64DecodedString1.Substring(1, base64DecodedString1.Length - 2));

			string base64DecodedString2 = encoding.GetString(base64Data2);

			int result = int.Parse(base64DecodedString2.Substring(0, base64DecodedString2.Length - 1));

			result = result / 73;  
			return result;
		}
		return -1;
	}
	
	private void SetStoredAmount(int amount)
	{
		Encoding encoding = Encoding.UTF8;
		// Saving 10 writes "730*", Base64-encodes it, wraps that in g and !, and Base64-encodes
		// the result again.
		string code = ((amount*73) + "*");

		byte[] text = encoding.GetBytes(code);
		string base64Data = Convert.ToBase64String(text);
		byte[] text2 = encoding.GetBytes("g" + base64Data + "!");
		string base64Data2 = Convert.ToBase64String(text2);
		PlayerPrefs.SetString("data" + dataId + "_" + dataVersion, base64Data2);
	}
}
