using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in a fresh copy of the game and the engine stand-in, as a new start of the app
/// would: every static starts anew, and PlayerPrefs live in the file given.
/// </summary>
public static class Isolated
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			if (name.Name == "Game" || name.Name == "Stubs" || name.Name == "Game.Tests")
			{
				return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
			}
			return null;
		}
	}

	public static string NewPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N") + ".json");
	}

	/// <summary>
	/// body must be a static method of the tests.
	/// </summary>
	public static void Run(string prefsFile, Action body)
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_FILE", prefsFile);
		Assembly tests = new Context().LoadFromAssemblyName(new AssemblyName("Game.Tests"));
		MethodInfo method = tests.GetType(body.Method.DeclaringType.FullName).GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		try
		{
			method.Invoke(null, null);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Run(Action body)
	{
		Run(NewPrefsFile(), body);
	}
}
