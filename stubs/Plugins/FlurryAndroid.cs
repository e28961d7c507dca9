// Stands in for Prime31's Flurry plug-in for Android (FlurryAndroid, FlurryAndroidManager, FlurryAdPlacement): calls are logged, and every ad is there and plays through at once.
using System;
using UnityEngine;

public enum FlurryAdPlacement
{
	AdPlacement_DisplayMode_Fullscreen
}

public static class FlurryAndroid
{
	/// <summary>
	/// Only logs the key and ignores the three flags, where the real plug-in starts a Flurry
	/// analytics session with them.
	/// </summary>
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds, bool enableErrorReporting)
	{
		Debug.Log("FlurryAndroid.onStartSession(" + apiKey + ")");
	}

	public static void setContinueSessionMillis(long milliseconds)
	{
		Debug.Log("FlurryAndroid.setContinueSessionMillis(" + milliseconds + ")");
	}

	public static void setUserID(string userId)
	{
		Debug.Log("FlurryAndroid.setUserID(" + userId + ")");
	}

	public static void addUserCookie(string key, string value)
	{
		Debug.Log("FlurryAndroid.addUserCookie(" + key + ", " + value + ")");
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
	{
		Debug.Log("FlurryAndroid.fetchAdsForSpace(" + adSpace + ")");
		PluginCallbacks.Later(() => FlurryAndroidManager.Received(adSpace));
	}

	public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement adSize, long timeout)
	{
		Debug.Log("FlurryAndroid.checkIfAdIsAvailable(" + adSpace + ")");
		PluginCallbacks.Later(() => FlurryAndroidManager.Available(adSpace));
	}

	public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
	{
		Debug.Log("FlurryAndroid.displayAd(" + adSpace + ")");
		PluginCallbacks.Later(() => FlurryAndroidManager.Played(adSpace));
	}
}

public static class FlurryAndroidManager
{
	public static event Action<string> adAvailableForSpaceEvent;
	public static event Action<string> adNotAvailableForSpaceEvent;
	public static event Action<string> onAdClosedEvent;
	public static event Action<string, float> onCurrencyValueUpdatedEvent;
	public static event Action<string> onRenderFailedEvent;
	public static event Action<string> onVideoCompletedEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;
	public static event Action<string> spaceDidReceiveAdEvent;

	internal static void Received(string adSpace)
	{
		if (spaceDidReceiveAdEvent != null)
			spaceDidReceiveAdEvent(adSpace);
	}

	internal static void Available(string adSpace)
	{
		if (adAvailableForSpaceEvent != null)
			adAvailableForSpaceEvent(adSpace);
	}

	internal static void Played(string adSpace)
	{
		if (onVideoCompletedEvent != null)
			onVideoCompletedEvent(adSpace);
		if (onAdClosedEvent != null)
			onAdClosedEvent(adSpace);
	}
}
