/// <summary>
/// The cost currencies; COINS is the only one defined.
/// </summary>
public enum ItemCostType
{
	COINS
}
