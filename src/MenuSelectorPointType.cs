/// <summary>
/// Which pointer arrows, left, right or both, mark a menu selector point.
/// </summary>
public enum MenuSelectorPointType
{
	LEFT,
	RIGHT,
	BOTH
}
