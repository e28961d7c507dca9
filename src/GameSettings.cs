using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's settings: the build settings and the definition from the settings file the game
/// ships, and a newer definition from the settings server whenever RefreshGameSettings runs.
/// </summary>
public class GameSettings
{
	public static GameSettings instance = new GameSettings();

	public static event Action gameSettingsUpdated;

	public GameSettingsDefinition definition = new GameSettingsDefinition();

	public BuildSettings buildSettings = new BuildSettings();

	/// <summary>
	/// Never downloaded yet, so the shipped settings count as out of date.
	/// </summary>
	private float lastUpdateTime = float.NegativeInfinity;

	private GameSettings()
	{
		JSONWrapper json = new JSONWrapper(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "settings.json")));
		buildSettings.PopulateFromJSON(json.Get<JSONWrapper>("buildSettings"));
		definition.PopulateFromJSON(json);
	}

	public float secondsSinceLastUpdate
	{
		get
		{
			return Time.realtimeSinceStartup - lastUpdateTime;
		}
	}

	public string userId
	{
		get
		{
			return PlayerPrefs.GetString("userId", string.Empty);
		}
	}

	/// <summary>
	/// Downloads the settings on JobManager's coroutine host; a failed download keeps the current
	/// ones.
	/// </summary>
	public void RefreshGameSettings()
	{
		JobManager.instance.StartCoroutine(Download());
	}

	private IEnumerator Download()
	{
		WWW www = new WWW(buildSettings.settingsUrl);
		yield return www;
		if (www.error != null)
		{
			Debug.LogWarning("GameSettings.Download - error:" + www.error);
			yield break;
		}
		GameSettingsDefinition newDefinition = new GameSettingsDefinition();
		newDefinition.PopulateFromJSON(new JSONWrapper(www.text));
		definition = newDefinition;
		lastUpdateTime = Time.realtimeSinceStartup;
		if (gameSettingsUpdated != null)
		{
			gameSettingsUpdated();
		}
	}
}
