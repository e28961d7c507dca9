/*
 * Drives the email subscription and the redemption of its mailed code by tapping and typing,
 * checking labels, open windows and the potion count. The subscribe flow and a later start share
 * one prefs file, so the later start only checks that the 3 redeemed potions were saved. Enter
 * double-taps a field, types through the touch keyboard and waits five frames before the next
 * step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EmailTests
{
	[Fact]
	public void AnEmailIsAcceptedOnceAndItsMailedCodeGivesThePotionsOnce()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, Subscribe);
		Isolated.Run(prefs, PotionsKept);
	}

	static void Subscribe()
	{
		Play.Start();
		List<string> log = new List<string>();
		// The log is captured so the mail line holding the code can be found afterwards.
		Engine.logHandler = log.Add;
		Play.Tap("storeButton");
		// The same address goes in twice: the first answer contains THANK YOU, the second ALREADY
		// REGISTERED.
		foreach (string answer in new[] { "THANK YOU", "ALREADY REGISTERED" })
		{
			Play.Tap("freePotionsButton");
			Enter("emailInput", "me@mail.example");
			Enter("ageInput", "25");
			Play.Tap("subscribeButton");
			Assert.Contains("me@mail.example", Host.Labels());
			Play.Tap("c1_okButton");
			Assert.Contains(answer, string.Join(" ", Host.Labels()));
			Play.Tap("c2_okButton");
			Assert.False(Play.IsOpen("EmailSubscribeMenu"));
		}
		// The mail ends with the code.
		string mail = log.Find(l => l.StartsWith("PromoServer mail to me@mail.example"));
		Play.Tap("redeemCodeButton");
		Enter("codeInput", mail.Substring(mail.LastIndexOf(' ') + 1));
		Play.Tap("redeemButton");
		Assert.Contains("+3 POTIONS", Host.Labels());
		Assert.Equal(3, GameManager.GetInstance().potions.GetAmount());
		Play.Tap("okButton");
		// A second redeem of the same code is refused and the amount stays 3.
		Play.Tap("redeemButton");
		Assert.Contains("THIS CODE HAS ALREADY BEEN USED", Host.Labels());
		Assert.Equal(3, GameManager.GetInstance().potions.GetAmount());
		Engine.Quit();
		Assert.Empty(Engine.errors);
	}

	static void PotionsKept()
	{
		Play.Start();
		Assert.Equal(3, GameManager.GetInstance().potions.GetAmount());
	}

	[Fact]
	public void ABadEmailOrAMissingAgeTurnsRedAndGoesNoFurther()
	{
		Isolated.Run(Validation);
	}

	static void Validation()
	{
		Play.Start();
		Play.Tap("storeButton");
		Play.Tap("freePotionsButton");
		foreach (string bad in new[] { "", "me@mail", "me..x@mail.example" })
		{
			Enter("emailInput", bad);
			Refused("emailInput");
		}
		// Surrounding spaces, mixed case and a plus sign pass, and the confirmation shows the
		// address trimmed with its case kept.
		Enter("emailInput", " Me.X+1@Mail.Example ");
		Enter("ageInput", "");
		Refused("ageInput");
		Enter("ageInput", "7");
		Play.Tap("subscribeButton");
		Assert.Contains("Me.X+1@Mail.Example", Host.Labels());
	}

	static void Enter(string field, string text)
	{
		Play.Tap(field, 2);
		Assert.True(TouchScreenKeyboard.Type(text), "no keyboard for " + field);
		Engine.Frames(5);
	}

	// Subscribe turns the field red and the entry panel stays.
	static void Refused(string field)
	{
		Play.Tap("subscribeButton");
		Assert.NotNull(Host.FindInput("subscribeButton"));
		Assert.Equal(Color.red, Host.FindInput(field).GetComponent<DallenexUITextField>().textMesh.color);
	}
}
