/// <summary>
/// What hurt the runner: bullet, explosion, floor or wall.
/// </summary>
public enum CharacterDamageType
{
	BULLET,
	EXPLOSION,
	FLOOR,
	WALL
}
