using UnityEngine;
using Xunit;

public class EmailTests
{
	[Fact]
	public void AnEmailIsAcceptedOnceAndARepeatIsRefused()
	{
		Isolated.Run(Subscribe);
	}

	static void Subscribe()
	{
		Play.Start();
		Play.Tap("storeButton");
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
		Assert.Empty(Engine.errors);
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
