using System;

/// <summary>
/// AdColony's reward videos (V4VC) through the AdColony plug-in, set up on first use with the
/// build settings' app id and zones.
/// </summary>
public static class AdColonyHandler
{
	public delegate void VideoEarnedEvent(string currencyID, int amount);
	public static event VideoEarnedEvent onVideoEarnedEvent;

	public static event Action onVideoStarted;
	public static event Action onVideoFinished;

	static AdColonyHandler()
	{
		AdColony.OnVideoStarted += delegate {
			if (onVideoStarted != null)
			{
				onVideoStarted();
			}
		};
		AdColony.OnVideoFinished += delegate(bool adWasShown) {
			if (onVideoFinished != null)
			{
				onVideoFinished();
			}
		};
		AdColony.OnV4VCResult += delegate(bool success, string currencyID, int amount) {
			if (success && onVideoEarnedEvent != null)
			{
				onVideoEarnedEvent(currencyID, amount);
			}
		};
		AdColony.Configure("1.0", GameSettings.instance.buildSettings.adColony.appId, GameSettings.instance.buildSettings.adColony.zones);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return AdColony.IsV4VCAvailable(zoneId);
	}

	public static bool PlayVideo(string zoneId)
	{
		return AdColony.ShowV4VC(false, zoneId);
	}
}
