// Writes a tip def back with the same short keys PopulateFromJSON reads.
public partial class OverrideTipDef
{
	public string ConvertToJSON()
	{
		JSONWrapper json = new JSONWrapper();
		json.Put("c", content);
		json.Put("p", priority);
		return json.ToString();
	}
}
