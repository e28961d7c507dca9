/*
 * Sends tracking hits as HTTP GET requests. Track drops any item that fails IsValid, and it sends
 * only when the network is reachable and rawplotEnabled is set. AsyncTrack then builds the query
 * string and runs the request as a coroutine on a RawplotIO object, which Init creates once.
 * FindAndTrack first looks an item up by name in the game settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rawplot
{
	private static RawplotIO io = null;

	public static string sessionID
	{
		get
		{
			return SessionHandler.sessionId;
		}
	}

	public static string userID
	{
		get
		{
			return SessionHandler.clientId;
		}
	}

	private static int interactionCount
	{
		get
		{
			// Kept in PlayerPrefs so the count carries over between runs.
			return PlayerPrefs.GetInt("Rawplot_interactionCount", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Rawplot_interactionCount", value);
		}
	}

	public static void Init()
	{
		if (io == null)
		{
			io = new GameObject("RawplotIO").AddComponent<RawplotIO>();
			io.OnFocus();
		}
	}

	public static void FindAndTrack(string definitionName)
	{
		RawplotItem trackingItem = new RawplotItem();
		if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, definitionName))
		{
			Track(trackingItem);
		}
	}

	public static string GetReferrer()
	{
		string result;
		// On Android the referrer comes from a static Java method; on other platforms it is
		// "Unknown".
		if (Application.platform == RuntimePlatform.Android)
		{

			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.renrorel.tracking.Tracking"))
			{
				result = androidJavaClass.CallStatic<string>("GetReferrer", new object[0]);
			}
		}
		else
		{
			result = "Unknown";
		}
		return result;
	}

	public static void Track(RawplotItem item)
	{
		// Init runs first because AsyncTrack needs io as its coroutine host.
		Init();
		if (!item.IsValid())
		{
			return;
		}
		if (Application.internetReachability != NetworkReachability.NotReachable && GameSettings.instance.definition.rawplotEnabled)
		{
			io.StartCoroutine(AsyncTrack(item));
		}
	}

	private static IEnumerator AsyncTrack(RawplotItem item)
	{
		// An empty item.url falls back to a fixed default address. EscapeURL writes spaces as +,
		// and Replace turns them into %20, while a literal + is already escaped.
		// interactionCount++ sends the current count and stores it plus one, so 4 is sent and 5 is
		// saved.
		string url = string.Concat(new object[]
		{
			(!(item.url == string.Empty)) ? item.url : "http://www.rawplot.com/raw/plot.txt",
			"?ca=",
			item.campaignID,
			"&in=",
			item.interactionID,
			"&us=",
			userID,
			"&se=",
			sessionID,
			"&so=0&px1=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamOne)).Replace("+", "%20"),
			"&px2=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamTwo)).Replace("+", "%20"),
			"&px3=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamThree)).Replace("+", "%20"),
			"&px4=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamFour)).Replace("+", "%20"),
			"&px5=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.stringParamFive)).Replace("+", "%20"),
			"&px6=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamOne)).Replace("+", "%20"),
			"&px7=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamTwo)).Replace("+", "%20"),
			"&px8=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamThree)).Replace("+", "%20"),
			"&px9=",
			WWW.EscapeURL(ReflectiveStrings.GetValue(item.intParamFour)).Replace("+", "%20"),
			"&px10=",
			interactionCount++,
			"&r=",
			WWW.EscapeURL(GetReferrer()),
			"&h="
		});

		WWW www = new WWW(url);
		yield return www;
	}
}
