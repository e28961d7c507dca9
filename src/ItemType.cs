/// <summary>
/// The seven item slots; GameStart uses their names as gear-type button names.
/// </summary>
public enum ItemType
{
	HEAD,
	TORSO,
	ARMS,
	LEGS,
	LEFT_HAND,
	RIGHT_HAND,
	JETPACK
}
