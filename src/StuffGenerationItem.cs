/// <summary>
/// One weighted entry, by item type, in a stuff generation list.
/// </summary>
public class StuffGenerationItem
{
	public StuffGenerationItemType type;
	public int weight;
}
