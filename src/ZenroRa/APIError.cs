namespace ZenroRa
{
	/// <summary>
	/// APIError defaults to code -1 and description "???" when fields are absent.
	/// </summary>
	public class APIError : IJSONEntity
	{
		private int _code = -1;
		private string _description = "???";

		public APIError()
		{
		}

		public APIError(int code, string description)
		{
			_code = code;
			_description = description;
		}

		public int code
		{
			get
			{
				return _code;
			}
		}
		public string description
		{
			get
			{
				return _description;
			}
		}

		/// <summary>
		/// True for an error the server reported with its code; a failed post or unreadable answer
		/// keeps code -1.
		/// </summary>
		public bool IsControlledError()
		{
			return _code != -1;
		}

		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("desc", ref this._description);
			json.Get("code", ref this._code);
		}
	}
}
