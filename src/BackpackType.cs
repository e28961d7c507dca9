/// <summary>
/// Which pack a Backpack is; Activate posts it with OnActivateBackpack.
/// </summary>
public enum BackpackType
{
	JETPACK
}
