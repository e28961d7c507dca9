/// <summary>
/// Whether a run is a normal one or the tutorial.
/// </summary>
public enum CanyonRunType
{
	NORMAL,
	TUTORIAL
}
