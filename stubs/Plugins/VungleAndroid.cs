// Stands in for Prime31's Vungle plug-in for Android (VungleAndroid, VungleAndroidManager): calls are logged, and a video is always there and is watched to the end at once.
using System;
using UnityEngine;

public static class VungleAndroid
{
	public static void init(string appId)
	{
		Debug.Log("VungleAndroid.init(" + appId + ")");
	}

	public static bool isVideoAvailable()
	{
		return true;
	}

	public static void displayAdvert()
	{
		Debug.Log("VungleAndroid.displayAdvert()");
		PluginCallbacks.Later(VungleAndroidManager.Played);
	}

	public static void displayIncentivizedAdvert(bool showCloseButton, string user)
	{
		Debug.Log("VungleAndroid.displayIncentivizedAdvert(" + user + ")");
		PluginCallbacks.Later(VungleAndroidManager.Played);
	}

	public static void onPause()
	{
		Debug.Log("VungleAndroid.onPause()");
	}

	public static void onResume()
	{
		Debug.Log("VungleAndroid.onResume()");
	}
}

public static class VungleAndroidManager
{
	public static event Action onVungleAdStartEvent;
	public static event Action onVungleAdEndEvent;
	public static event Action<double, double> onVungleViewEvent;

	// A 15 second video, watched for all of its 15 seconds.
	internal static void Played()
	{
		if (onVungleAdStartEvent != null)
			onVungleAdStartEvent();
		if (onVungleViewEvent != null)
			onVungleViewEvent(15.0, 15.0);
		if (onVungleAdEndEvent != null)
			onVungleAdEndEvent();
	}
}
