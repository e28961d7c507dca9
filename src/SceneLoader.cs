using System.Collections;
using UnityEngine;

/// <summary>
/// Takes the loading scene on to the game scene.
/// </summary>
public class SceneLoader
{
	private static SceneLoader instance;

	public static SceneLoader GetInstance()
	{
		if (instance == null)
		{
			instance = new SceneLoader();
		}
		return instance;
	}

	/// <summary>
	/// Lets the loading scene show for a frame, then loads the game scene.
	/// </summary>
	public IEnumerator GoToNextScene()
	{
		yield return null;
		Application.LoadLevel("Game");
	}
}
