/// <summary>
/// The vertical placements for multiline text: top, middle or bottom.
/// </summary>
public enum MultilineVerticalAlign
{
	TOP,
	MIDDLE,
	BOTTOM
}
