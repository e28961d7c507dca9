/// <summary>
/// The two camera moves a track section's events can ask for.
/// </summary>
public enum CanyonEventType
{
	CAMERA_UP,
	CAMERA_RESET
}
