/// <summary>
/// One level of an item; ids are itemId * 1000 + index, so id % 10 is the level.
/// </summary>
public class UpgradeLevel
{
	public int id;
	public int cost;
}
