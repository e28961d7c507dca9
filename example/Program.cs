using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: starts the engine stand-in on the game's first scene and reads commands, one a line,
/// until "quit" or the end of the input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameStart.Register();
		Engine.Start("InitLoad");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// With a count of 2, only the first space splits, so "tap Play Game" gives "tap" and
			// the argument "Play Game".
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string arg = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "frames":
					Engine.Frames(int.Parse(arg));
					break;
				case "tap":
					Console.WriteLine(Host.Tap(arg) ? "tapped " + arg : "no active input element named " + arg);
					break;
				case "tilt":
					// Invariant culture reads "0.5" the same under any locale; only the x of the
					// acceleration is set.
					Input.SetAcceleration(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0));
					break;
				case "axis":
					// The argument is "name value", e.g. "Horizontal 0.5" sets axis "Horizontal"
					// to 0.5.
					string[] axis = arg.Split(' ');
					Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
					break;
				case "button":
					Input.PressButton(arg);
					break;
				case "joystick":
					Input.ConnectJoystick(arg);
					break;
				case "type":
					Console.WriteLine(TouchScreenKeyboard.Type(arg) ? "typed" : "no keyboard is open");
					break;
				case "pause":
					Engine.SetPaused(true);
					break;
				case "resume":
					Engine.SetPaused(false);
					break;
				case "show":
					Console.Write(Host.Show());
					break;
				case "quit":
					Engine.Quit();
					return;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		Engine.Quit();
	}
}
