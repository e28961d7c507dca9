/// <summary>
/// The bonus chamber's potion on the potion unlock level: running into it unlocks potions.
/// </summary>
public class PotionGain : Collectable
{
	public override void Collect()
	{
		gameObject.SetActive(false);
		Messenger.postMessage(GameMessageType.OnPlayerUnlockPotion);
	}
}
