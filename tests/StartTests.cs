using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsToTheMainMenuAndASecondStartFindsTheProfile()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, FirstStart);
		Isolated.Run(prefs, SecondStart);
	}

	static void FirstStart()
	{
		Play.Start();
		Assert.Equal(new[] { "Main: MainMenu" }, Host.OpenWindows().ToArray());
		GameManager game = GameManager.GetInstance();
		Assert.Equal(64, game.userId.Length);
		Assert.Equal((int)GameSettings.instance.definition.startCoins, game.coins.GetAmount());
		game.coins.AddAmount(5);
		AppContext.SetData("userId", game.userId);
		AppContext.SetData("coins", game.coins.GetAmount());
		Engine.Quit();
		Assert.Empty(Engine.errors);
	}

	static void SecondStart()
	{
		Play.Start();
		Assert.Equal(AppContext.GetData("userId"), GameManager.GetInstance().userId);
		Assert.Equal(AppContext.GetData("coins"), GameManager.GetInstance().coins.GetAmount());
	}

	[Fact]
	public void MainMenuButtonsReachTheirWindows()
	{
		Isolated.Run(MainMenuButtons);
	}

	static void MainMenuButtons()
	{
		Play.Start();
		Play.Tap("storeButton");
		Assert.True(Play.IsOpen("StoreMenu"));
		Play.Tap("closeButton");
		Assert.False(Play.IsOpen("StoreMenu"));
		Play.Tap("gearUpButton");
		Assert.True(Play.IsOpen("GearUpMenu"));
		Play.Tap("backButton");
		Play.Tap("canyonButton");
		Assert.True(Play.IsOpen("CanyonMenu3"));
		Play.Tap("backButton");
		Play.Tap("playButton", 90);
		Assert.False(Play.IsOpen("MainMenu"));
		Assert.True(Host.FindInput("jumpButton") != null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AGamepadMovesTheHighlightAndSelects()
	{
		Isolated.Run(Gamepad);
	}

	static void Gamepad()
	{
		Input.ConnectJoystick("pad");
		Play.Start();
		GameManager game = GameManager.GetInstance();
		// What a crate does: the right zapper is won.
		HandItem zapper = game.wardrobe.GetHandItemById(103);
		game.UnlockItem(zapper);
		game.FinishUnlockingItems();
		Pad(-1, "Submit");
		Assert.True(Play.IsOpen("GearUpMenu"));
		// Right along the gear types to the right hand, then down its list past the zapper to the
		// info panel, which no item has opened yet.
		Pad(1, "Submit", "HorizontalStandard");
		Pad(-1, null);
		Pad(-1, "Submit");
		// Up to the zapper, whose panel opens.
		Pad(1, "Submit");
		// The first press equips the zapper, the second upgrades it.
		Pad(0, "Submit");
		Pad(0, "Submit");
		Assert.Equal(103001, zapper.upgradeLevel.id);
		Assert.Equal(0, game.coins.GetAmount());
		// Left to the panel's close button: Submit closes it and buys nothing.
		Pad(-1, "Submit", "HorizontalStandard");
		Assert.False(((GearInfoPanel)GameObject.FindObjectOfType(typeof(GearInfoPanel))).isOpen);
		Assert.False(Play.IsOpen("StoreMenu"));
		Pad(0, "Cancel");
		Assert.True(Play.IsOpen("MainMenu"));
		// Up from the first button wraps round to the store, an overlay over the main menu.
		Pad(1, "Submit");
		Assert.True(Play.IsOpen("StoreMenu"));
		Pad(0, "Cancel");
		Assert.False(Play.IsOpen("StoreMenu"));
		Pad(1, "Submit");
		Assert.True(Play.IsOpen("CanyonMenu3"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// Moves the stick up or right (1), down or left (-1) and back, then presses the button, if any.
	/// </summary>
	static void Pad(float value, string button, string axis = "VerticalStandard")
	{
		Input.SetAxis(axis, value);
		Engine.Frames(2);
		Input.SetAxis(axis, 0);
		Engine.Frames(2);
		if (button != null)
			Input.PressButton(button);
		Engine.Frames(30);
	}
}
