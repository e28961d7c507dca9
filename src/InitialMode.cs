/// <summary>
/// What the game scene starts with: a menu or a run.
/// </summary>
public enum InitialMode
{
	MAIN_MENU,
	CANYON_MENU,
	GEAR_MENU,
	GAME,
	TUTORIAL
}
