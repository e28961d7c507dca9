// Stands in for the AdColony plug-in: an ad network, not rebuilt. Calls are logged; a requested video is available, plays at once and reports its completion and reward.
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool adWasShown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony.Configure " + appId);
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return true;
	}

	public static bool ShowV4VC(bool popupResult, string zoneId)
	{
		Debug.Log("AdColony.ShowV4VC " + zoneId);
		if (OnVideoStarted != null)
		{
			OnVideoStarted();
		}
		if (OnVideoFinished != null)
		{
			OnVideoFinished(true);
		}
		if (OnV4VCResult != null)
		{
			OnV4VCResult(true, "Coins", 25);
		}
		return true;
	}
}
