using System.Collections.Generic;

/// <summary>
/// What the menus and the run share: the level a run starts at, the canyon chosen in the canyon
/// menu, and the items unlocked during the current run.
/// </summary>
public class GameSettingsStore
{
	private static GameSettingsStore instance;

	public static GameSettingsStore GetInstance()
	{
		if (instance == null)
		{
			instance = new GameSettingsStore();
		}
		return instance;
	}

	/// <summary>
	/// Level ids start at 210, the first level.
	/// </summary>
	public int startingLevelId = 210;

	public int currentSelectedCanyonId;

	public List<AttachableItem> unlockedItems = new List<AttachableItem>();
}
