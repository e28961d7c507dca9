/// <summary>
/// Five urn kinds, valued 0 to 4 in order, GAME_OVER last.
/// </summary>
public enum UrnType
{
	SMALL,
	MEDIUM,
	LARGE,
	HUGE,
	GAME_OVER
}
