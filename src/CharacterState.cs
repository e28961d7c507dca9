/// <summary>
/// IDLE comes first: the runner is idle until a run starts.
/// </summary>
public enum CharacterState
{
	IDLE,
	RUNNING,
	DYING,
	FINISHED
}
