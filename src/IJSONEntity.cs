/// <summary>
/// Anything JSONWrapper can fill from a JSON object.
/// </summary>
public interface IJSONEntity
{
	void PopulateFromJSON(JSONWrapper json);
}
