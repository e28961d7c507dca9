using System.Collections.Generic;

/// <summary>
/// The bonus chamber's crate: running into it hands the level's unlockable items to the runner.
/// </summary>
public class CrateGain : Collectable
{
	public List<AttachableItem> unlockables;

	public override void Collect()
	{
		gameObject.SetActive(false);
		Messenger<List<AttachableItem>>.postMessage(GameMessageType.OnPlayerGainCrate, unlockables);
	}
}
