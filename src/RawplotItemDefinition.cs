/// <summary>
/// A tracking entry of the settings' "tracking" list: a RawplotItem under the name the code tracks
/// it by.
/// </summary>
public class RawplotItemDefinition : RawplotItem
{
	public string name;

	public override void PopulateFromJSON(JSONWrapper json)
	{
		base.PopulateFromJSON(json);
		json.Get("name", ref name);
	}
}
