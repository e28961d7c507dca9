/// <summary>
/// What a WindowAction in a manager's history did.
/// </summary>
public enum WindowActionType
{
	OPEN,
	OVERLAY,
	CLOSE
}
