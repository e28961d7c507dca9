/*
 * Checks window stacking across layered managers, messenger signature rules, level criterion
 * operators and JSON null defaults. The window and criteria checks run in an isolated start for
 * fresh statics, while the messenger and JSON checks run in place.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void WindowManagerReplacesStacksAndKeepsLayers()
	{
		Isolated.Run(Windows);
	}

	static void Windows()
	{
		Engine.logHandler = delegate(string line) { };
		GameStart.Register();
		WindowManager2 main = WindowManager2.GetInstance();
		main.OpenWindow("RedeemCodeMenu");
		Engine.Frame();
		Window2 first = main.currentWindow;
		// An overlay stacks a second window and keeps the first open; closing it destroys the
		// overlay and returns to the first.
		main.OpenWindowOverlay("RedeemCodeMenu");
		Engine.Frame();
		Window2 overlay = main.currentWindow;
		Assert.NotSame(first, overlay);
		Assert.Equal(WindowState.OPEN, first.state);
		main.CloseWindow();
		Engine.Frame();
		Assert.True(overlay == null);
		Assert.Same(first, main.currentWindow);
		// A plain open replaces the current window and destroys it, which the Unity null check
		// then reports.
		main.OpenWindow("RedeemCodeMenu");
		Engine.Frame();
		Assert.True(first == null);
		Assert.NotNull(main.currentWindow);

		// A named manager is its own instance, created once with the given z, and it is the parent
		// of its windows.
		WindowManager2 alerts = WindowManager2.GetInstance("Alerts", -30f);
		Assert.NotSame(main, alerts);
		Assert.Same(alerts, WindowManager2.GetInstance("Alerts"));
		Assert.Equal(-30f, alerts.transform.position.z);
		Assert.Null(alerts.currentWindow);
		alerts.OpenWindowOverlay("RedeemCodeMenu");
		Engine.Frame();
		Assert.Same(alerts, alerts.currentWindow.transform.parent.GetComponent<WindowManager2>());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AMessageTypeKeepsTheSignatureOfItsFirstListener()
	{
		int got = 0;
		OnMessageDelegate<int> handler = delegate(int amount) { got = amount; };
		Messenger<int>.addListener(GameMessageType.OnPlayerGainCoin, handler);
		// The first listener fixes the message's signature to one int, so a no-argument listener
		// throws and a float post misses the handler.
		Assert.Throws<InvalidCastException>(() => Messenger.addListener(GameMessageType.OnPlayerGainCoin, delegate() { }));
		Messenger<float>.postMessage(GameMessageType.OnPlayerGainCoin, 2f);
		Assert.Equal(0, got);
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainCoin, 3);
		Assert.Equal(3, got);
		Messenger<int>.removeListener(GameMessageType.OnPlayerGainCoin, handler);
		// Once the only listener is gone, another signature is accepted.
		Messenger.addListener(GameMessageType.OnPlayerGainCoin, delegate() { });
	}

	[Fact]
	public void ALevelCriterionComparesWithItsOperator()
	{
		Isolated.Run(LevelCriteria);
	}

	static void LevelCriteria()
	{
		Play.Start();
		Assert.True(new GameLevelCriteria() { level = 1 }.IsMet());
		Assert.True(new GameLevelCriteria() { level = 0, op = ">" }.IsMet());
		// Level 1 with != fails, so a fresh start is at level 1.
		Assert.False(new GameLevelCriteria() { level = 1, op = "!=" }.IsMet());
	}

	[Fact]
	public void AnExplicitNullReadsAsTheDefault()
	{
		JSONWrapper json = new JSONWrapper("{\"a\":null}");
		Assert.Equal(5, json.GetInt("a", 5));
		Assert.True(json.GetBool("a", true));
		Assert.Equal(1.5f, json.GetFloat("a", 1.5f));
	}
}
