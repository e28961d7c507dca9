/// <summary>
/// What a window is opened with; each window's own *MenuParams extends it.
/// </summary>
public class Window2Params
{
}
