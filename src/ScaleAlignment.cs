/// <summary>
/// Where an interface anchor sits on screen: a corner, the centre, or a place a ScaleInterface
/// subclass defines (CUSTOM_4 to CUSTOM_7 in GameScaleInterface).
/// </summary>
public enum ScaleAlignment
{
	TOP_LEFT,
	TOP_RIGHT,
	BOTTOM_LEFT,
	BOTTOM_RIGHT,
	CENTER,
	CUSTOM_4,
	CUSTOM_5,
	CUSTOM_6,
	CUSTOM_7
}
