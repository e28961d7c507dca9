/// <summary>
/// The way a gamepad stick or shoulder last moved a menu selector.
/// </summary>
public enum DirectionChange
{
	NONE,
	LEFT,
	RIGHT,
	UP,
	DOWN
}
