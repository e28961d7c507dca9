/// <summary>
/// What MapLocation.IncrementStage did: moved to the next stage of the level, to a new level, or
/// found no level left.
/// </summary>
public enum MapIncrementResult
{
	NEXT_STAGE,
	NEW_LEVEL,
	GAME_OVER
}
