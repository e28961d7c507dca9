/*
 * Tracks play sessions and device identity for the tracking client. Init creates one GameObject
 * carrying this component. Its pause handler records when the app pauses, and on resume after more
 * than MIN_TIME seconds it rolls a new session ID and raises onNewSession. Client and session IDs
 * live in PlayerPrefs and are generated on first read if missing. Device IDs come from SystemInfo
 * or, on Android, a native Java tracking class.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class SessionHandler : StaticScript
{
	public const double MIN_TIME = 180; // 3 minutes

	private static SessionHandler instance = null;
	private static string duid = null;
	private static DateTime lastPauseTime = DateTime.Now;

	public static event System.Action onNewSession;

	/// <summary>
	/// Caches the first non-empty value in duid, so SystemInfo is read only once.
	/// </summary>
	public static string GetDeviceIdentifier()
	{
		if(!string.IsNullOrEmpty(duid))
			return duid;
		
		duid = SystemInfo.deviceUniqueIdentifier;
		return duid;
	}

	public static string androidDeviceId
	{
		get
		{	
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.renrorel.tracking.Tracking"))
				{
					return jc.CallStatic<string>("GetIMEI");
				}
			}
			return null;
		}	
	}
	
	public static string MACAddress
	{
		get
		{
			string mac = null;
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.renrorel.tracking.Tracking"))
				{
					mac = jc.CallStatic<string>("GetMACAddress");
				}
			}
			if(!string.IsNullOrEmpty(mac)) {
				mac = Regex.Replace(mac, @"[^a-zA-Z0-9]", string.Empty); // take all non-alphanumeric chars away
				string fixedMac = string.Empty;
				// Pairs characters into colon-separated groups and drops an odd trailing
				// character. For example, "aa-bb-cc" becomes "aabbcc" and then "aa:bb:cc", while
				// "abc" becomes "ab".
				for (int i=0; i<mac.Length-1; i+=2)
					fixedMac = fixedMac + (string.IsNullOrEmpty(fixedMac) ? string.Empty : ":") + mac.Substring(i,2);
				mac = fixedMac;
			}
			return mac;
		}
	}
	

	public static string clientId 
	{
		get
		{
			string clientId = PlayerPrefs.GetString("TrackingClient", string.Empty);

			if(string.IsNullOrEmpty(clientId))
			{
				// Assigning through the setter saves the new 64-character key, so later reads
				// return the same value.
				clientId = SessionHandler.clientId = GenerateNewKey(64);
			}

			return clientId;
		}
		set
		{
			PlayerPrefs.SetString("TrackingClient", value);
			PlayerPrefs.Save();
		}
	}

	public static string sessionId
	{
		get
		{
			string sessionId = PlayerPrefs.GetString("TrackingSession", string.Empty);

			if(string.IsNullOrEmpty(sessionId))
			{
				sessionId = SessionHandler.sessionId = GenerateNewKey(32);
			}

			return sessionId;
		}
		set
		{
			PlayerPrefs.SetString("TrackingSession", value);
			PlayerPrefs.Save();
		}
	}

	public static void Init()
	{
		// Unity's bool conversion is also false for a destroyed object, so Init creates the
		// handler again after OnDestroy.
		if(!instance) {
			var go = new GameObject("SessionHandler");
			instance = go.AddComponent<SessionHandler>();
		}

	}

	private static string GenerateNewKey(int length)
	{
		string newKey = StringExtensions.MD5(SystemInfo.deviceName + Time.time.ToString() + UnityEngine.Random.value.ToString())
			+ StringExtensions.MD5(DateTime.Now.ToString() + Application.systemLanguage.ToString() + UnityEngine.Random.value.ToString());
		// Substring throws ArgumentOutOfRangeException if the two digests together are shorter
		// than length.
		return newKey.Substring(0, length);
	}

	public static double sessionAge
	{
		get
		{
			return (DateTime.Now - lastPauseTime).TotalSeconds;
		}
	}

	void OnDestroy()
	{
		instance = null;
	}

	private void StartNewSession()
	{
		lastPauseTime = DateTime.Now;
		sessionId = GenerateNewKey(32);
		if (onNewSession != null)
		{
			onNewSession();
		}
		PlayerPrefs.Save();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			lastPauseTime = System.DateTime.Now;
		}
		else
		{
			// Example: a pause of 200 seconds followed by a resume starts a new session. A pause
			// of 100 seconds does not, and lastPauseTime stays at the moment of that pause.
			if (sessionAge > MIN_TIME)
			{
				StartNewSession();
			}
		}
	}
}
