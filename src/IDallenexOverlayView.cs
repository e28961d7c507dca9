/// <summary>
/// A view the Dallenex overlay shows; the side menu matches it to a button by its type.
/// </summary>
public interface IDallenexOverlayView
{
}
