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

	public void Call()
	{
	}

	public bool IsMet()
	{
		return isAvailable;
	}

	public void PopulateFromJSON(JSONWrapper json)
	{
	}
}
