// Stands in for Prime31's Etcetera plug-in for Android: a web view is logged, not shown.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Debug.Log("EtceteraAndroid.showWebView(" + url + ")");
	}
}
