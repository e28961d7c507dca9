using System.Collections.Generic;

/// <summary>
/// Met while the last video inventory check found a rewarded video to play.
/// </summary>
public class VideoCriteria : ICriteria
{
	private bool isAvailable;

	public VideoCriteria()
	{
		VideoInventory.onInventoryUpdated += OnInventoryUpdated;
	}

	private void OnInventoryUpdated(List<VideoProvider> results)
	{
		isAvailable = results.Count > 0;
	}

	/// <summary>
	/// Checks the inventory now: Vungle and AdColony answer at once, so IsMet reads their answer.
	/// </summary>
	public void Call()
	{
		VideoInventory.CheckForInventory(new List<VideoProvider>() { new VungleVideoProvider(), new AdColonyVideoProvider() { zoneId = GameSettings.instance.buildSettings.adColony.zones[0] } });
	}

	public bool IsMet()
	{
		return isAvailable;
	}

	public void PopulateFromJSON(JSONWrapper json)
	{
	}
}
