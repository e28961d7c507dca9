namespace ZenroRa
{
	/// <summary>
	/// A request's answer, read from the server's JSON.
	/// </summary>
	public interface IRequestResult
	{
		void ParseJSON(JSONWrapper json);
	}
}
