/*
 * Connects the Tapjoy plugin and turns earned currency into one static event. Points that the
 * plugin awards are spent in full, and the spend confirmation reports the amount with currency ID
 * "-". Purchases on a currency server are fetched by user and game ID at start and on each resume,
 * then reported per currency. Fullscreen ad and video callbacks are forwarded as static events.
 */
using UnityEngine;
using System;
using System.Collections;

public class TapjoyHandler : StaticScript {
	public delegate void TapjoyCurrencyEarnedEvent(string currencyID, int amount);
	public static event TapjoyCurrencyEarnedEvent onCurrencyEarnedEvent;

	public static TapjoyHandler instance;
	public bool hasTriggeredInitialCheck = false;
	
	/// <summary>
	/// Stays -1 unless Start reads a game ID; -1 makes CheckForCurrency ask the plugin instead of
	/// the server.
	/// </summary>
	int gameId = -1;
	string userId = string.Empty;
	
	/// <summary>
	/// Amount of a spend in progress; a nonzero value blocks another spend until TapPointsSpent
	/// resets it.
	/// </summary>
	int spendAmount = 0;
	
	public static void Init(){
		if(instance == null){
			instance = new GameObject().AddComponent <TapjoyHandler>();
		}
	}
	#region Init

	void Start() {
		// The name is set before SetCallbackHandler, which is given this name.
		this.gameObject.name = "TapjoyHandler";
	
		// setup the Android JNI thread support
		if (Application.platform == RuntimePlatform.Android)
			AndroidJNI.AttachCurrentThread();
				
		// enables or disables the logging
		TapjoyPlugin.EnableLogging(true);
		
		// Sets the name of the callback game object
		TapjoyPlugin.SetCallbackHandler(this.gameObject.name);
				
		// request Tapjoy connect with the current right id/key
		gameId = GameSettings.instance.buildSettings.tapjoy.gameId;		
		TapjoyPlugin.RequestTapjoyConnect(GameSettings.instance.buildSettings.tapjoy.applicationId, 
			GameSettings.instance.buildSettings.tapjoy.secretKey);
		
		Debug.Log("GameSettings.instance.userId:"+GameSettings.instance.userId);
		
		// userId and gameId must be set before TriggerInitialCheck, whose request posts them.
		userId = GameSettings.instance.userId;
		// set user ID
		TapjoyPlugin.SetUserID(userId);
		// the first check of the currency server, now that it has the ids
		TriggerInitialCheck();

		// init alert handler
		AlertHandlerTapjoy tapjoyAlertHandler = new AlertHandlerTapjoy();
		Alerts.AddHandler("tapjoy", tapjoyAlertHandler);
		
		new GameObject("TapjoyRemoteActionHandler").AddComponent <TapjoyRemoteActionHandler>();
	}

	#endregion
	
	#region Listeners
		
	public void TapjoyConnectSuccess (string message) {
	}
	public void TapjoyConnectFail (string message) {
	}
	public void TapPointsLoaded (string message) {
	}
	public void TapPointsLoadedError (string message) {
	}
	/// <summary>
	/// Reports the amount spent by TapPointsAwarded, so 50 points give ("-", 50), then clears it
	/// for the next award.
	/// </summary>
	public void TapPointsSpent(string message){
		if(onCurrencyEarnedEvent != null){
			onCurrencyEarnedEvent("-", spendAmount);
		}
		
		spendAmount = 0;
	}
	public void TapPointsSpendError(string message){
	}
	public void TapPointsAwarded (string message) {
		int pointsEarned = 0;
		pointsEarned = TapjoyPlugin.QueryTapPoints();

		// Spends every queried point at once; skipped while an earlier spend still waits for
		// TapPointsSpent.
		if (pointsEarned > 0 && spendAmount == 0) {
			spendAmount = pointsEarned;
			TapjoyPlugin.SpendTapPoints(pointsEarned);
		}
	}
	public void TapPointsAwardError (string message) {
	}
	/// <summary>
	/// Shows the plugin's default alert, then runs the award path to spend the points.
	/// </summary>
	public void CurrencyEarned(string message){
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();

		TapPointsAwarded(string.Empty);
	}
	public void FullScreenAdLoaded(string message){
		if (onVideoAvailable != null) {
			onVideoAvailable();
		}
	}
	public void FullScreenAdError(string message){
		if (onVideoNotAvailable != null) {
			onVideoNotAvailable();
		}
	}
	public void DailyRewardAdLoaded(string message){
		TapjoyPlugin.ShowDailyRewardAd();
	}
	public void DailyRewardAdError(string message){
	}
	public void DisplayAdLoaded(string message){
		TapjoyPlugin.ShowDisplayAd();
	}
	public void DisplayAdError(string message){
	}
	public void VideoAdStart(string message){
		if (onVideoStarted != null) {
			onVideoStarted();
		}
	}
	public void VideoAdError(string message){
	}
	public void VideoAdComplete(string message) {
		if (onVideoFinished != null) {
			onVideoFinished();
		}
	}
	#endregion

	public bool GetFullScreenAd() {
		TapjoyPlugin.GetFullScreenAd();
		return true;
	}	
	
	public bool GetFullScreenAdWithCurrencyID(string currencyID) {
		TapjoyPlugin.GetFullScreenAdWithCurrencyID(currencyID);
		return true;
	}	
		
	public bool ShowFullScreenAd(){
		TapjoyPlugin.ShowFullScreenAd();
		return true;
	}
	
	public static event Action onVideoAvailable;
	public static event Action onVideoNotAvailable;
	public static event Action onVideoStarted;
	public static event Action onVideoFinished;
	
	/// <summary>
	/// The flag lets the zero-delay server check run at most once per handler.
	/// </summary>
	public void TriggerInitialCheck(){
		if(!hasTriggeredInitialCheck){
			StartCoroutine(CheckForCurrencyServer(0));
			
			hasTriggeredInitialCheck = true;
		}
	}
	#region checking
	
	void OnApplicationPause(bool isPause){
		if(!isPause){
			// Each return from pause checks for currency again with no delay.
			CheckForCurrency(0);
		}
	}
	
	public void CheckForCurrency(float delay){
		if(gameId == -1){
			TapjoyPlugin.GetTapPoints();
		}else{
			StartCoroutine(CheckForCurrencyServer(delay));
		}
	}
	#endregion
	
	IEnumerator CheckForCurrencyServer(float delay) {
		Debug.Log ("TH_GB.CC start - userId:"+userId+", gameId:"+gameId);
		
		yield return new WaitForSeconds(delay);

		WWWForm form = new WWWForm();
		form.AddField("user_id", userId);
		form.AddField("game_id", gameId);
		
		WWW www = new WWW("https://www.currency-server.example/mobile/currency/purchase_get2.php", form);
		yield return www;
						
		// An empty error string also counts as success.
		bool success = (www.error == null || www.error.Length == 0);
		Debug.Log ("TH_GB.CC - success:"+success);
		Debug.Log ("TH_GB.CC - www.error:"+www.error);
		Debug.Log ("TH_GB.CC - www.text:"+www.text);
								
		// Replies "none" and "error" are skipped; any other text resets the "isCheckPurchases"
		// preference and is parsed.
		if (success&&(www.text != "none")&&(www.text != "error")) {
			PlayerPrefs.SetInt("isCheckPurchases", 0);
			
			Debug.Log ("TH_GB.CC - www.text:"+www.text);
			// Entries are split by '|' and read as amount^currencyID: "5^Potions|3" gives
			// ("Potions", 5) and ("", 3); an amount that fails to parse becomes 0 and is skipped.
			string[] amounts = www.text.Split ("|"[0]);
			
			for(int i = 0; i < amounts.Length; i++) {
				string currencyID = string.Empty;
				int earned = 0;
				string[] amountData = amounts[i].Split("^"[0]);
				int.TryParse(amountData[0], out earned);
				
				if(amountData.Length>1){
					currencyID = amountData[1];
				}
				
				if(earned > 0) {
					OnCurrencyEarned(currencyID, earned);
				}
			}
		}
	}
	
	void OnCurrencyEarned(string currencyID, int amount){
		if(onCurrencyEarnedEvent != null){
			onCurrencyEarnedEvent(currencyID, amount);
		}
	}
}
