// Stands in for Prime31's Play Game Services plug-in: achievement unlocks are logged.
using UnityEngine;

public static class PlayGameServices
{
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Debug.Log("PlayGameServices.unlockAchievement(" + achievementId + ")");
	}
}
