using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game as the example does: the start, frames and taps by name.
/// </summary>
public static class Play
{
	public static void Start()
	{
		Random.seed = 1;
		Engine.logHandler = delegate(string line) { };
		GameStart.Register();
		Engine.Start("InitLoad");
		Engine.Frames(60);
	}

	public static void Tap(string name, int frames = 30)
	{
		Assert.True(Host.Tap(name), "no active input element " + name);
		Engine.Frames(frames);
	}

	public static bool IsOpen(string window)
	{
		return Host.OpenWindows().Exists(w => w.EndsWith(": " + window));
	}
}
