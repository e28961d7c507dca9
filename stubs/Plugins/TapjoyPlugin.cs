// Stands in for the Tapjoy Unity plug-in: calls are logged, a full-screen video is always there and plays at once, offers award nothing and the balance stays 0.
using UnityEngine;

public static class TapjoyPlugin
{
	static string handler;

	// What the native side sends back by UnitySendMessage to the callback object.
	static void Send(string method, string message)
	{
		string name = handler;
		PluginCallbacks.Later(() => Engine.SendMessageTo(name, method, message));
	}

	public static void SetCallbackHandler(string handlerName)
	{
		handler = handlerName;
	}

	public static void EnableLogging(bool enable)
	{
		Debug.Log("TapjoyPlugin.EnableLogging(" + enable + ")");
	}

	public static void RequestTapjoyConnect(string appID, string secretKey)
	{
		Debug.Log("TapjoyPlugin.RequestTapjoyConnect(" + appID + ")");
		// Reports a connection next frame without contacting Tapjoy, which the real plug-in does
		// before answering.
		Send("TapjoyConnectSuccess", "");
	}

	public static void SetUserID(string userID)
	{
		Debug.Log("TapjoyPlugin.SetUserID(" + userID + ")");
	}

	public static void ActionComplete(string actionID)
	{
		Debug.Log("TapjoyPlugin.ActionComplete(" + actionID + ")");
	}

	public static void GetTapPoints()
	{
		Debug.Log("TapjoyPlugin.GetTapPoints()");
		Send("TapPointsLoaded", "0");
	}

	public static int QueryTapPoints()
	{
		return 0;
	}

	public static void SpendTapPoints(int points)
	{
		Debug.Log("TapjoyPlugin.SpendTapPoints(" + points + ")");
		Send("TapPointsSpendError", "Balance too low");
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		Debug.Log("TapjoyPlugin.ShowDefaultEarnedCurrencyAlert()");
	}

	public static void GetFullScreenAd()
	{
		Debug.Log("TapjoyPlugin.GetFullScreenAd()");
		Send("FullScreenAdLoaded", "");
	}

	public static void GetFullScreenAdWithCurrencyID(string currencyID)
	{
		Debug.Log("TapjoyPlugin.GetFullScreenAdWithCurrencyID(" + currencyID + ")");
		Send("FullScreenAdLoaded", "");
	}

	public static void ShowFullScreenAd()
	{
		Debug.Log("TapjoyPlugin.ShowFullScreenAd()");
		Send("VideoAdStart", "");
		Send("VideoAdComplete", "");
	}

	public static void ShowDailyRewardAd()
	{
		Debug.Log("TapjoyPlugin.ShowDailyRewardAd()");
	}

	public static void ShowDisplayAd()
	{
		// Only logs; the real plug-in shows a banner display ad.
		Debug.Log("TapjoyPlugin.ShowDisplayAd()");
	}
}
