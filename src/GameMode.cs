/// <summary>
/// The type of GameManager.currentMode; nothing sets or reads a value.
/// </summary>
public enum GameMode
{
}
