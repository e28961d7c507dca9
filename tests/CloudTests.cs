/*
 * Drives the cloud account, ranking, analytics, settings-refresh, expiry and game-client code,
 * with Servers.CloudServer switches set where a test needs a failure code. Each [Fact] hands a
 * static scenario to Isolated.Run, and each scenario begins with Play.Start. Requests go through
 * Ask, which passes them to DallenexClientAPI.HandleRequest and returns the error its callback
 * reported after three frames.
 */
using System;
using System.Reflection;
using DallenexCloud;
using UnityEngine;
using Xunit;
using ZenroRa;

public class CloudTests
{
	static APIError Ask<TReq, TRes>(TReq request) where TReq : RequestBase where TRes : IRequestResult, new()
	{
		// The placeholder code -2 stays in place if the callback never runs within the three
		// frames, so a missing answer cannot pass for the null that means success.
		APIError error = new APIError(-2, "no answer");
		DallenexClientAPI.instance.HandleRequest<TReq, TRes>(request, delegate(TReq q, TRes r, RequestState state) { error = state.error; });
		Engine.Frames(3);
		return error;
	}

	[Fact]
	public void RegisterLogInAndSubmitAScore()
	{
		Isolated.Run(Account);
	}

	static void Account()
	{
		Play.Start();
		DallenexClientAPI api = DallenexClientAPI.instance;
		Assert.False(api.isLoggedIn);
		Assert.Null(Ask<RegisterRequest, RegisterRequestResult>(new RegisterRequest("ann", "pw", "ann@mail.example", true)));
		Assert.True(api.isLoggedIn);
		Assert.Equal("ann", api.userManager.localUser.username);
		Assert.Equal("ann", PlayerPrefs.GetString("DallenexUsername", null));
		// Registering a taken name gives code 1, and a wrong password gives code 2.
		Assert.Equal(1, Ask<RegisterRequest, RegisterRequestResult>(new RegisterRequest("ann", "x", null, false)).code);
		Assert.Equal(2, Ask<LoginRequest, LoginRequestResult>(new LoginRequest("ann", "wrong")).code);
		Assert.Null(Ask<LoginRequest, LoginRequestResult>(new LoginRequest("ann", "pw")));
		Assert.Null(Ask<ScoreSubmitRequest, ScoreSubmitRequestResult>(new ScoreSubmitRequest(300)));
		Assert.Null(Ask<LoginRequest, LoginRequestResult>(new LoginRequest("ann", "pw")));
		// The score of 300 must show up as the local user's exp after the fresh login.
		Assert.Equal(300, api.userManager.localUser.progress.exp);
	}

	static string Rank()
	{
		System.Collections.Generic.List<string> labels = Host.Labels();
		// Takes the label that comes right after the RANK caption.
		return labels[labels.IndexOf("RANK") + 1];
	}

	static void ReopenMainMenu()
	{
		Play.Tap("gearUpButton");
		Play.Tap("backButton");
	}

	[Fact]
	public void TheMainMenuShowsTheRankAndAsksAgainAfter200Seconds()
	{
		Isolated.Run(Ranks);
	}

	static void Ranks()
	{
		Play.Start();
		Assert.Equal("1", Rank());
		Ask<RegisterRequest, RegisterRequestResult>(new RegisterRequest("bob", "pw", null, false));
		Ask<ScoreSubmitRequest, ScoreSubmitRequestResult>(new ScoreSubmitRequest(500));
		Ask<RegisterRequest, RegisterRequestResult>(new RegisterRequest("ann", "pw", null, false));
		ReopenMainMenu();
		// Bob's 500 now ranks above ann, yet the menu still shows the earlier rank because it has
		// not asked again.
		Assert.Equal("1", Rank());
		Engine.Frames(6000);
		ReopenMainMenu();
		// The 6000 frames stand for the 200 seconds in the test's name; after them the menu asks
		// again and shows rank 2.
		Assert.Equal("2", Rank());
	}

	[Fact]
	public void RunsAreTrackedAndANewSessionRenewsTheIds()
	{
		Isolated.Run(Analytics);
	}

	static void Analytics()
	{
		Play.Start();
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		Engine.logHandler = log.Add;
		Play.Tap("playButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Rawplot_interactionCount", 0));
		GameSettings.instance.definition.rawplotEnabled = false;
		Rawplot.FindAndTrack("StartRun");
		// With rawplotEnabled off, tracking no longer raises the stored interaction count.
		Assert.Equal(1, PlayerPrefs.GetInt("Rawplot_interactionCount", 0));
		Ask<RegisterRequest, RegisterRequestResult>(new RegisterRequest("ann", "pw", null, false));
		string client = SessionHandler.clientId, session = SessionHandler.sessionId, key = PlayerPrefs.GetString("DallenexSession", null);
		Engine.SetPaused(true);
		Engine.SetPaused(false);
		// A short pause keeps the session id.
		Assert.Equal(session, SessionHandler.sessionId);
		Engine.SetPaused(true);
		// Away for more than 180 s of the wall clock.
		typeof(SessionHandler).GetField("lastPauseTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now.AddSeconds(-181));
		log.Clear();
		Engine.SetPaused(false);
		Engine.Frames(3);
		Assert.Equal(client, SessionHandler.clientId);
		Assert.NotEqual(session, SessionHandler.sessionId);
		Assert.Contains("FlurryAndroid.onStartSession(YOUR_FLURRY_APP_KEY)", log);
		Assert.True(DallenexClientAPI.instance.isLoggedIn);
		// After the long absence the client id stays the same, while the session id and the stored
		// session key are renewed, Flurry starts a session, and the user stays logged in.
		Assert.NotEqual(key, PlayerPrefs.GetString("DallenexSession", null));
	}

	[Fact]
	public void ARefreshBringsTheServersSettingsAndTheirOverrides()
	{
		Isolated.Run(Refresh);
	}

	static void Refresh()
	{
		Play.Start();
		GameSettingsDefinition shipped = GameSettings.instance.definition;
		GameManager.GetInstance().GetLevel(210).tips = new Tip[0];
		Play.Tap("gearUpButton");
		GameSettingsDefinition fetched = GameSettings.instance.definition;
		Assert.NotSame(shipped, fetched);
		// The tips removed by hand are back, so the fetched settings bring their level overrides
		// with them.
		Assert.Equal(2, GameManager.GetInstance().GetLevel(210).tips.Length);
		Play.Tap("backButton");
		Play.Tap("gearUpButton");
		// A second visit keeps the fetched definition instead of fetching a new one.
		Assert.Same(fetched, GameSettings.instance.definition);
	}

	[Fact]
	public void EntriesExpireOnTheRealClock()
	{
		Isolated.Run(Expiry);
	}

	static void Expiry()
	{
		Play.Start();
		TTLCollection<int> real = new TTLCollection<int>(true);
		real.Set("a", new TTLData<int>(7, 2));
		Time.timeScale = 0;
		Engine.Frames(30);
		// With timeScale at 0 the entry, stored with a lifetime of 2, must still be there after 30
		// frames and gone after 61 in all; time passing is what ends it, though game time is
		// stopped.
		Assert.Equal(7, real.Get("a").data);
		Engine.Frames(31);
		Assert.Null(real.Get("a"));
		Assert.Null(real.Get("b"));
	}

	[Fact]
	public void TheGameClientSignsItsCommandsAndHandlesTheServersCodes()
	{
		Isolated.Run(Codes);
	}

	static void Codes()
	{
		Play.Start();
		// The expected value is the MD5 digest of "abc" written in lowercase hex.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".MD5());
		GameClient<GameClientUser> client = new GameClient<GameClientUser>(GameSettings.instance.buildSettings.dallenexServerUrl);
		string offline = null, outdated = null;
		int logins = 0, logouts = 0;
		client.OnServerOffline += delegate(string m) { offline = m; };
		client.OnClientOutOfDate += delegate(string m) { outdated = m; };
		client.OnLogin += delegate { logins++; };
		client.OnLogout += delegate { logouts++; };
		// Each send registers a push token and runs three frames for the reply.
		Action send = delegate { client.RegisterPushToken("token"); Engine.Frames(3); };
		send();
		send();
		// Two sends produce one login, so the second send reuses the session.
		Assert.Equal(1, logins);
		Assert.True(client.isLoggedIn);
		Servers.CloudServer.gameClientError = 999;
		send();
		Servers.CloudServer.gameClientError = 997;
		send();
		Servers.CloudServer.gameClientError = 0;
		// Forcing the two codes in turn must raise both the offline and the out-of-date events,
		// and the client must stay logged in.
		Assert.Equal("The server is offline", offline);
		Assert.Equal("Please update the game", outdated);
		Assert.True(client.isLoggedIn);
		PlayerPrefs.SetString("GameClient_userKey", "stale");
		send();
		// A stale user key in prefs makes the next send log the client out, once.
		Assert.False(client.isLoggedIn);
		Assert.Equal(1, logouts);
	}
}
