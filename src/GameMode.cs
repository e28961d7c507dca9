/// <summary>
/// The type of GameManager.currentMode; nothing sets or reads a value yet.
/// </summary>
public enum GameMode
{
}
