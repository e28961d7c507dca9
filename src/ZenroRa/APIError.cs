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

		public void PopulateFromJSON(JSONWrapper json)
		{
			json.Get("desc", ref this._description);
			json.Get("code", ref this._code);
		}
	}
}
