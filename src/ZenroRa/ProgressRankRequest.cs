using System.Collections.Generic;

namespace ZenroRa
{
	/// <summary>
	/// Where this much experience ranks among all users.
	/// </summary>
	public sealed class ProgressRankRequest : RequestBase
	{
		private int exp;

		public ProgressRankRequest(int exp) : base("rank.progress")
		{
			this.exp = exp;
		}

		public override Dictionary<string, string> GetParams()
		{
			Dictionary<string, string> parms = new Dictionary<string, string>();
			parms.Add("exp", exp.ToString());
			return parms;
		}
	}

	public class ProgressRankRequestResult : IRequestResult
	{
		/// <summary>
		/// 1 is the best; 0 means no rank.
		/// </summary>
		public int rank;

		public void ParseJSON(JSONWrapper json)
		{
			json.Get("rank", ref rank);
		}
	}
}
