/// <summary>
/// An entity that can also write itself out as JSON; every encodable is read back the same way.
/// </summary>
public interface IJSONEncodable : IJSONEntity
{
	string ConvertToJSON();
}
