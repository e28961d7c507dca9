/*
 * Bridges the Flurry Android plugin to the game: Init creates one persistent handler that starts a
 * Flurry session, prefetches a fullscreen ad, and forwards the plugin's ad and video events as its
 * own static events. OnEnable subscribes the handlers before Start runs, and OnDisable removes
 * them. DisplayAd stores the reward to hand out when the video completes. Init must have run
 * before any DisplayAd call, because the static methods write to the instance field.
 */
using UnityEngine;
using System;

public class FlurryHandler : StaticScript {
	
	public delegate void VideoEarnedEvent(string currencyID, int amount);
	public static event VideoEarnedEvent onVideoEarnedEvent;

	public static event Action adAvailableForSpace;
	public static event Action adNotAvailableForSpace;
	public static event Action SpaceDidReceiveAd;
	public static event Action SpaceDidFailToReceiveAd;
	public static event Action onVideoCompleted;
	
	public static string adSpace = "Video";

	bool isShowing = false;

	private static FlurryHandler instance;
	/// <summary>
	/// Reward of the last DisplayAd call, which the completion handler reports; it is an empty ID
	/// and 0 after a plain ad.
	/// </summary>
	string currentCurrencyID = string.Empty;
	int currentAmount = 0;
	
	public static void Init(){
		if(instance == null){
			// The base Awake parents the new object under the shared StaticScripts container and
			// keeps it across scene loads.
			instance = new GameObject().AddComponent <FlurryHandler>();
		}
	}

	void Start() {
		this.gameObject.name = "FlurryHandler";
		
		// start up session handling stuff
		OnNewSession();

		// init alert handler
		AlertHandlerFlurry flurryAlertHandler = new AlertHandlerFlurry();
		Alerts.AddHandler("flurry", flurryAlertHandler);
		
		new GameObject("FlurryRemoteActionHandler").AddComponent <FlurryRemoteActionHandler>();
	}
	
	#region capture events
	
	void OnDisable()
	{
		SessionHandler.onNewSession -= OnNewSession;

		FlurryAndroidManager.onAdClosedEvent -= HandleFlurryAndroidManageronAdClosedEvent;
		FlurryAndroidManager.adAvailableForSpaceEvent -= HandleFlurryAndroidManageradAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= HandleFlurryAndroidManageradNotAvailableForSpaceEvent;
		FlurryAndroidManager.onRenderFailedEvent -= HandleFlurryAndroidManageronRenderFailedEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= HandleSpaceDidReceiveAdEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= HandleSpaceDidFailToReceiveAdEvent;		
		FlurryAndroidManager.onVideoCompletedEvent -= HandleFlurryAndroidManageronVideoCompletedEvent;
		FlurryAndroidManager.onCurrencyValueUpdatedEvent -= HandleFlurryAndroidManageronCurrencyValueUpdatedEvent;
	}
	
	void OnEnable()
	{
		// Also subscribed to new sessions, so each later session restarts Flurry and fetches a
		// fresh ad, not only the one started from Start.
		SessionHandler.onNewSession += OnNewSession;
		
		FlurryAndroidManager.onAdClosedEvent += HandleFlurryAndroidManageronAdClosedEvent;
		FlurryAndroidManager.adAvailableForSpaceEvent += HandleFlurryAndroidManageradAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += HandleFlurryAndroidManageradNotAvailableForSpaceEvent;
		FlurryAndroidManager.onRenderFailedEvent += HandleFlurryAndroidManageronRenderFailedEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += HandleSpaceDidReceiveAdEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += HandleSpaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.onVideoCompletedEvent += HandleFlurryAndroidManageronVideoCompletedEvent;
		FlurryAndroidManager.onCurrencyValueUpdatedEvent += HandleFlurryAndroidManageronCurrencyValueUpdatedEvent;
	}
	
	/// <summary>
	/// Starts a session with the build's app key and crash reports off, then prefetches an ad for
	/// the "Video" space so one can be ready before DisplayAd.
	/// </summary>
	void OnNewSession(){
		FlurryAndroid.setContinueSessionMillis(180000);
		bool enableCrashReports = false;
		
		FlurryAndroid.onStartSession(GameSettings.instance.buildSettings.flurry.appKey, 
				true, true, enableCrashReports);				
	
		FetchAd(adSpace);
	}
	
	#endregion
	
	void HandleFlurryAndroidManageronAdClosedEvent (string obj)
	{
	}
	
	void HandleFlurryAndroidManageronRenderFailedEvent (string obj)
	{
	}
	
	void HandleFlurryAndroidManageradNotAvailableForSpaceEvent (string obj)
	{
		if(adNotAvailableForSpace != null){
			adNotAvailableForSpace();
		}
	}
	
	void HandleFlurryAndroidManageradAvailableForSpaceEvent (string obj)
	{
		if(adAvailableForSpace != null){
			adAvailableForSpace();
		}
	}
	
	void HandleSpaceDidReceiveAdEvent (string space)
	{				
		if(SpaceDidReceiveAd != null){
			SpaceDidReceiveAd();
		}
	}
	
	void HandleSpaceDidFailToReceiveAdEvent (string space)
	{		
		if(SpaceDidFailToReceiveAd != null){
			SpaceDidFailToReceiveAd();
		}
	}
	
	/// <summary>
	/// Raises completion first, then the reward stored by the last DisplayAd; a plain ad still
	/// raises the reward event, with an empty ID and 0.
	/// </summary>
	void HandleFlurryAndroidManageronVideoCompletedEvent (string obj)
	{
		if (onVideoCompleted != null) {
			onVideoCompleted();
		}
		
		if(onVideoEarnedEvent != null){
			onVideoEarnedEvent(currentCurrencyID, currentAmount);
		}
	}
	
	/// <summary>
	/// A second route to the same reward event: the float amount is truncated to an int, so 2.9
	/// becomes 2.
	/// </summary>
	void HandleFlurryAndroidManageronCurrencyValueUpdatedEvent (string currency, float amount)
	{
		if(onVideoEarnedEvent != null){
			onVideoEarnedEvent(currency, (int)amount);
		}
	}
		
	#region Static Functions
	
	/// <summary>
	/// Sets the user ID and also attaches it as a "userId" cookie.
	/// </summary>
	public static void SetUserID(string userId) {
		FlurryAndroid.setUserID(userId);
		FlurryAndroid.addUserCookie("userId", userId);
	}
	
	/// <summary>
	/// Shows an ad with no pending reward by passing an empty ID and 0.
	/// </summary>
	public static void DisplayAd(string adSpace) {
		DisplayAd(adSpace, string.Empty, 0);
	}

	/// <summary>
	/// Stores the reward before showing so the completion handler can report it; the return value
	/// is always true, whether or not an ad plays.
	/// </summary>
	public static bool DisplayAd(string adSpace, string currencyID, int amount) {
		
		instance.isShowing = true;		
		instance.currentCurrencyID = currencyID;
		instance.currentAmount = amount;
		
		FlurryAndroid.displayAd(adSpace, FlurryAdPlacement.AdPlacement_DisplayMode_Fullscreen, 1000);
		return true;
	}
	
	public static void FetchAd(string adSpace) {
		FlurryAndroid.fetchAdsForSpace(adSpace, FlurryAdPlacement.AdPlacement_DisplayMode_Fullscreen);
	}

	public static void CheckIfAdIsAvailable(string adSpace){		
		FlurryAndroid.checkIfAdIsAvailable(adSpace, FlurryAdPlacement.AdPlacement_DisplayMode_Fullscreen, 1000);
	}
	
	/// <summary>
	/// Raises the reward event directly with fixed values, with no plugin call and no instance
	/// needed.
	/// </summary>
	public static void TestCurrency(){
		if(onVideoEarnedEvent != null){
			onVideoEarnedEvent("Potions", 2);
		}
	}
	
	#endregion
}
