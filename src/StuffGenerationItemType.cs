/// <summary>
/// COIN comes first: an item with no type set is a coin.
/// </summary>
public enum StuffGenerationItemType
{
	COIN,
	HEALTH,
	GRENADE,
	MULTIPLY,
	STAR,
	AMMO,
	POTION
}
