/// <summary>
/// A condition read from settings JSON: Call asks for whatever IsMet will check.
/// </summary>
public interface ICriteria : IJSONEntity
{
	void Call();

	bool IsMet();
}
