/// <summary>
/// The value is the mouth's cell in the face atlas (MonkeyFaceComponent.Update).
/// </summary>
public enum MouthType
{
	DEFAULT,
	FEAR,
	GRITTED,
	OH,
	SMILE,
	TONGUE1,
	TONGUE2,
	WIDE,
	WRY
}
