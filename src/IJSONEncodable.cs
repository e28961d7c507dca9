/// <summary>
/// An entity that can also write itself out as JSON.
/// </summary>
public interface IJSONEncodable : IJSONEntity
{
	string ConvertToJSON();
}
