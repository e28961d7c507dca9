/// <summary>
/// The value is the eye's cell in the face atlas (MonkeyFaceComponent.Update).
/// </summary>
public enum EyeType
{
	NORMAL,
	ANGRY_THIN,
	CLOSED,
	CONFUSED,
	LOOK_DOWN,
	LOOK_UP,
	LOOK_LEFT,
	LOOK_RIGHT,
	SCRUNCH
}
