using System;
using System.Collections.Generic;

/// <summary>
/// The reward videos available now, highest priority first, as the providers report them.
/// </summary>
public static class VideoInventory
{
	public static event Action<List<VideoProvider>> onInventoryUpdated;

	public static string debugStr = string.Empty;

	private static List<VideoProvider> currentInventory = new List<VideoProvider>();

	/// <summary>
	/// Starts a fresh inventory and asks each provider; one update follows, and a provider that
	/// answers later sends its own.
	/// </summary>
	public static void CheckForInventory(List<VideoProvider> providers)
	{
		currentInventory = new List<VideoProvider>();
		debugStr = "CheckForInventory - providers:" + providers.Count;
		foreach (VideoProvider provider in providers)
		{
			provider.CheckInventory(false);
		}
		FireInventoryCheckUpdate();
	}

	/// <summary>
	/// Inserted after the providers of the same or higher priority.
	/// </summary>
	public static void AddToCurrentInventory(VideoProvider provider)
	{
		int i = currentInventory.FindIndex(p => p.priority < provider.priority);
		currentInventory.Insert(i < 0 ? currentInventory.Count : i, provider);
	}

	public static void FireInventoryCheckUpdate()
	{
		if (onInventoryUpdated != null)
		{
			onInventoryUpdated(currentInventory);
		}
	}

	/// <summary>
	/// Plays the first provider that will play; false when none did.
	/// </summary>
	public static bool PlayAvailableVideo()
	{
		foreach (VideoProvider provider in currentInventory)
		{
			if (PlayProvider(provider))
			{
				return true;
			}
		}
		return false;
	}

	public static bool PlayProvider(VideoProvider provider)
	{
		debugStr += "\nPlay - " + provider.GetType().Name;
		return provider.Play();
	}
}
