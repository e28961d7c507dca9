/*
 * Wraps the Vungle Android plugin: Init creates one persistent handler that starts Vungle,
 * forwards pause and resume to it, and relays ad start and end as static events. The incentivized
 * display methods store a currency ID and amount, which the view event pays out once more than 80
 * percent of the video was watched. Init must run first, because the static display methods write
 * to the instance.
 */
using UnityEngine;
using System;

public class VungleHandler : StaticScript {
	public delegate void VideoEarnedEvent(string currencyID, int amount);
	public static event VideoEarnedEvent onVideoEarnedEvent;

	public static event Action onVideoStarted;
	public static event Action onVideoFinished;

	private static VungleHandler instance;
	
	/// <summary>
	/// Reward of the last display call; DisplayAd clears it.
	/// </summary>
	string currentCurrencyID = string.Empty;
	int currentAmount = 0;
		
	public static void Init(){
		if(instance == null){
			instance = new GameObject().AddComponent <VungleHandler>();
		}
	}
	
	void Start() {
		this.gameObject.name = "VungleHandler";
		
		// init Vungle
		VungleAndroid.init(GameSettings.instance.buildSettings.vungle.appId);

		// init alert handler
		AlertHandlerVungle vungleAlertHandler = new AlertHandlerVungle();
		Alerts.AddHandler("vungle", vungleAlertHandler);
		
		new GameObject("VungleRemoteActionHandler").AddComponent<VungleRemoteActionHandler>();		
	}
	
	void OnDisable()
	{
		VungleAndroidManager.onVungleAdStartEvent -= HandleVungleAndroidManageronAdStartEvent;
		VungleAndroidManager.onVungleAdEndEvent -= HandleVungleAndroidManageronAdEndEvent;
		VungleAndroidManager.onVungleViewEvent -= HandleVungleAndroidManageronVungleViewEvent;
	}
	
	void OnEnable()
	{
		VungleAndroidManager.onVungleAdStartEvent += HandleVungleAndroidManageronAdStartEvent;
		VungleAndroidManager.onVungleAdEndEvent += HandleVungleAndroidManageronAdEndEvent;
		VungleAndroidManager.onVungleViewEvent += HandleVungleAndroidManageronVungleViewEvent;
	}

	void OnApplicationPause(bool isPause){
		if(isPause){
			VungleAndroid.onPause();
		}else{
			VungleAndroid.onResume();
		}
	}
	
	void HandleVungleAndroidManageronAdStartEvent ()
	{
		if(onVideoStarted != null){
			onVideoStarted();
		}
	}
	
	void HandleVungleAndroidManageronAdEndEvent ()
	{
		if(onVideoFinished != null){
			onVideoFinished();
		}
	}
	
	void HandleVungleAndroidManageronVungleViewEvent (double watched, double length)
	{
		// Pays the stored reward only past 80 percent of the length: for a 30-second video,
		// watched must exceed 24.
		if((watched > (length * 0.8f))&&(onVideoEarnedEvent != null)){
			onVideoEarnedEvent(currentCurrencyID, currentAmount);
		}
	} 	

	#region Static Functions

	public static void DisplayAd() {
		// A plain ad pays nothing, so the last incentivized ad's reward is cleared.
		instance.currentCurrencyID = string.Empty;
		instance.currentAmount = 0;
		VungleAndroid.displayAdvert();
	}

	/// <summary>
	/// The overloads fill in defaults of no close button, name "Video", an empty currency ID and an
	/// amount of 0.
	/// </summary>
	public static void DisplayIncentivizedAd() {
		DisplayIncentivizedAd(false);
	}

	public static void DisplayIncentivizedAd(string name) {
		DisplayIncentivizedAd(false, name);
	}

	public static void DisplayIncentivizedAd(bool showCloseButton) {
		DisplayIncentivizedAd(showCloseButton, "Video");
	}

	public static void DisplayIncentivizedAd(bool showCloseButton, string name) {
		DisplayIncentivizedAd(showCloseButton, name, string.Empty, 0);
	}

	/// <summary>
	/// Stores the reward before showing; always returns true.
	/// </summary>
	public static bool DisplayIncentivizedAd(bool showCloseButton, string name, string currencyID, int amount) {
		instance.currentCurrencyID = currencyID;
		instance.currentAmount = amount;
		
		VungleAndroid.displayIncentivizedAdvert(showCloseButton, name);
		return true;
	}

	public static bool CheckIfAdIsAvailable() {
		return VungleAndroid.isVideoAvailable();
	}
	
	#endregion
}
