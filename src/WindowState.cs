/// <summary>
/// Lists four window states: opening, open, closing and closed.
/// </summary>
public enum WindowState
{
	OPENING,
	OPEN,
	CLOSING,
	CLOSED
}
