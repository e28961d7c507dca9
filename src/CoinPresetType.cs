/// <summary>
/// Shapes of coin rows: straight, arched, or diagonal left or right.
/// </summary>
public enum CoinPresetType
{
	LINE,
	LINE_ARC,
	DIAGONAL_LEFT,
	DIAGONAL_RIGHT
}
