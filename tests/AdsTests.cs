/*
 * Exercises the game's reward paths end to end: videos, the free-coins offer, alerts, remote
 * actions, the currency server, the video inventory and earned-currency ids. Each [Fact] hands a
 * static scenario to Isolated.Run, and each scenario calls Play.Start, drives the game with taps,
 * messages and Engine.Frames, then checks coin and potion amounts and the labels Host reports.
 * Where state must carry across launches, one prefs file from Isolated.NewPrefsFile is passed to
 * several runs in order, and the later scenarios' assertions depend on what the earlier ones
 * stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void VideosPayInTheGearPanelAndResurrectTheRunner()
	{
		Isolated.Run(Videos);
	}

	static void Videos()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		game.UnlockItem(game.wardrobe.GetHandItemById(100));
		game.UnlockLevel((int)GameSettings.instance.definition.potionUnlockLevel + 1);
		// The expected totals start from the configured start amount, so the coin check assumes
		// nothing else changed the balance before the video.
		int coins = (int)GameSettings.instance.definition.startCoins;
		Play.Tap("gearUpButton");
		Play.Tap("PEA SHOOTER");
		Play.Tap("watchVideoButton", 5);
		Assert.Equal(coins + 25, game.coins.GetAmount());
		Assert.Contains("+25 COINS", Host.Labels());
		Assert.True(GlobalSoundManager.GetInstance().isSoundOn);
		Play.Tap("okButton");
		Play.Tap("backButton");
		Play.Tap("backButton");
		Play.Tap("playButton");
		// A grunt's shot that kills stands for a long run.
		Messenger<CharacterDamageType, float>.postMessage(GameMessageType.OnPlayerDamage, CharacterDamageType.BULLET, 1000);
		Engine.Frames(60);
		// The resurrect button is absent until a potion is earned; the video grants one, and
		// spending it on resurrection brings the count back to 0, as asserted below.
		Assert.Null(Host.FindInput("yesButton"));
		Play.Tap("watchButton", 5);
		Assert.Contains("+1 POTIONS", Host.Labels());
		Play.Tap("okButton", 5);
		Play.Tap("yesButton");
		Assert.False(Play.IsOpen("ResurrectMenu"));
		Assert.Equal(0, game.potions.GetAmount());
		// A jump button being found is taken to mean the run goes on after resurrection.
		Assert.NotNull(Host.FindInput("jumpButton"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFreeCoinsMenuRunsItsOffer()
	{
		Isolated.Run(FreeCoins);
	}

	static void FreeCoins()
	{
		Play.Start();
		List<string> log = new List<string>();
		// Debug.Log passes every line to Engine.logHandler, so swapping it for log.Add captures
		// lines such as the web view call checked below.
		Engine.logHandler = log.Add;
		int coins = (int)GameSettings.instance.definition.startCoins;
		Play.Tap("storeButton");
		Play.Tap("freeCoinsButton");
		Assert.Contains("500", Host.Labels());
		Play.Tap("TRY AN OFFER");
		Assert.Contains("EtceteraAndroid.showWebView(http://www.offers.example/)", log);
		// The offer only opens a web view: the balance stays the same and no gained-currency alert
		// appears.
		Assert.Equal(coins, GameManager.GetInstance().coins.GetAmount());
		Assert.False(Play.IsOpen("AlertGainedCurrencyMenu"));
	}

	[Fact]
	public void AnAlertOpensOnceItsLevelIsReachedUntilClosed()
	{
		// The four launches share one prefs file. The first reaches the level and sees no alert,
		// the second sees the LEVEL 2 alert and closes it, the third sees none, and the fourth
		// sees only its added video alert.
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, ReachLevel2);
		Isolated.Run(prefs, CloseAlert);
		Isolated.Run(prefs, NoAlert);
		Isolated.Run(prefs, VideoAlert);
	}

	static void ReachLevel2()
	{
		Play.Start();
		Assert.False(Play.IsOpen("AlertMenu"));
		GameManager.GetInstance().UnlockLevel(211);
	}

	static void CloseAlert()
	{
		Play.Start();
		Assert.Contains("LEVEL 2", Host.Labels());
		Play.Tap("soloButton");
		Assert.False(Play.IsOpen("AlertMenu"));
	}

	static void NoAlert()
	{
		Play.Start();
		Assert.False(Play.IsOpen("AlertMenu"));
	}

	static void VideoAlert()
	{
		((IList)GameSettings.instance.definition.data.data["alerts"]).Add(MiniJSON.jsonDecode("{\"id\":\"video\",\"title\":\"Watch\",\"buttons\":[{\"text\":\"OK\"}],\"criteria\":[{\"__type\":\"VideoCriteria\"}]}"));
		Play.Start();
		Assert.Contains("WATCH", Host.Labels());
		Assert.DoesNotContain("LEVEL 2", Host.Labels());
	}

	[Fact]
	public void ACoinsRemoteActionFromFlurryGrantsWithTheAlert()
	{
		Isolated.Run(RemoteCoins);
	}

	static void RemoteCoins()
	{
		Play.Start();
		int coins = (int)GameSettings.instance.definition.startCoins;
		Engine.SendMessageTo("FlurryRemoteActionHandler", "HandleRemoteAction", "{\"type\":\"coins\",\"payload\":\"120\"}");
		Engine.Frames(5);
		Assert.Equal(coins + 120, GameManager.GetInstance().coins.GetAmount());
		Assert.Contains("+120 COINS", Host.Labels());
	}

	[Fact]
	public void TheCurrencyServerCreditsOnceAtStart()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, Credited);
		Isolated.Run(prefs, NotAgain);
	}

	static void Credited()
	{
		PlayerPrefs.SetString("userId", "tester");
		// The user id is stored and a credit of 100 coins is queued for that user before the game
		// starts.
		Servers.CurrencyServer.TestCredit("tester", 100, "Coins");
		Play.Start();
		int coins = (int)GameSettings.instance.definition.startCoins + 100;
		Assert.Equal(coins, GameManager.GetInstance().coins.GetAmount());
		Assert.Contains("+100 COINS", Host.Labels());
		// A pause and resume must not credit the same 100 coins a second time.
		Engine.SetPaused(true);
		Engine.SetPaused(false);
		Engine.Frames(5);
		Assert.Equal(coins, GameManager.GetInstance().coins.GetAmount());
		Engine.Quit();
	}

	static void NotAgain()
	{
		Play.Start();
		// On the next launch the balance still holds exactly one credit.
		Assert.Equal((int)GameSettings.instance.definition.startCoins + 100, GameManager.GetInstance().coins.GetAmount());
	}

	[Fact]
	public void TheInventoryKeepsTheAvailableVideosByPriorityAndPlaysTheFirst()
	{
		Isolated.Run(Inventory);
	}

	static void Inventory()
	{
		Play.Start();
		List<VideoProvider> seen = null;
		VideoInventory.onInventoryUpdated += delegate(List<VideoProvider> results) { seen = results; };
		VideoProvider flurry = new FlurryVideoProvider() { priority = 5, videoType = "V", currency = "Potions", reward = 3 };
		VideoProvider vungle = new VungleVideoProvider() { priority = 2, currency = "Coins", reward = 7 };
		VideoProvider adColony = new AdColonyVideoProvider() { priority = 2 };
		VideoProvider tapjoy = new TapjoyVideoProvider() { priority = 9 };
		List<VideoProvider> all = new List<VideoProvider>() { tapjoy, vungle, adColony, flurry };
		VideoInventory.CheckForInventory(all);
		// The expected lists put higher priority first: flurry at 5 comes before vungle and
		// adColony at 2, which keep their input order, and tapjoy at 9 never appears. Flurry only
		// joins after two frames.
		Assert.Equal(new[] { vungle, adColony }, seen);
		Engine.Frames(2);
		Assert.Equal(new[] { flurry, vungle, adColony }, seen);
		GameSettings.instance.definition.vungleEnabled = false;
		VideoInventory.CheckForInventory(all);
		Engine.Frames(2);
		Assert.Equal(new[] { flurry, adColony }, seen);
		int potions = GameManager.GetInstance().potions.GetAmount();
		Assert.True(VideoInventory.PlayAvailableVideo());
		Engine.Frames(2);
		// The first video is flurry's, so its reward of 3 goes to potions.
		Assert.Equal(potions + 3, GameManager.GetInstance().potions.GetAmount());
	}

	[Fact]
	public void EarnedCurrencyGoesByItsId()
	{
		Isolated.Run(EarnedIds);
	}

	static void EarnedIds()
	{
		Play.Start();
		GameManager game = GameManager.GetInstance();
		int coins = game.coins.GetAmount();
		int potions = game.potions.GetAmount();
		game.OnCurrencyEarnedEvent("coins", 1);
		game.OnCurrencyEarnedEvent(game.coins.tapjoyID1, 10);
		game.OnCurrencyEarnedEvent(game.coins.tapjoyID2, 100);
		game.OnCurrencyEarnedEvent("Potions", 2);
		game.OnCurrencyEarnedEvent(game.potions.tapjoyID2, 20);
		game.OnCurrencyEarnedEvent("-", 1000);
		Engine.Frames(2);
		// Coins get 1 + 10 + 100 = 111 from "coins" and both tapjoy ids; potions get 2 + 20 = 22.
		// The id "-" matches neither amount, yet its reward label is still shown.
		Assert.Equal(coins + 111, game.coins.GetAmount());
		Assert.Equal(potions + 22, game.potions.GetAmount());
		Assert.Contains("+1000 -", Host.Labels());
	}
}
