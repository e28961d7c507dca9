namespace ZenroRa
{
	/// <summary>
	/// A user's experience, which the server adds every submitted score to.
	/// </summary>
	[System.Serializable()]
	public class Progress : IJSONEntity
	{
		public int exp;

		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("exp", ref exp);
		}
	}
}
