/// <summary>
/// Two store product kinds, valued 0 and 1 in declaration order.
/// </summary>
public enum StoreProductType
{
	CONSUMABLE,
	NON_CONSUMABLE
}
