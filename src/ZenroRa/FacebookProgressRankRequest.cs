/*
 * Builds the rank.facebookProgress request, sending the friend ids and an experience total as text
 * params, and reads the rank field of the answer into an int.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	/// <summary>
	/// Where this much experience ranks among the Facebook friends given.
	/// </summary>
	public sealed class FacebookProgressRankRequest : RequestBase
	{
		private List<string> friendIds;
		private int exp;

		public FacebookProgressRankRequest(List<string> friendIds, int exp) : base("rank.facebookProgress")
		{
			this.friendIds = friendIds;
			this.exp = exp;
		}

		public override Dictionary<string, string> GetParams()
		{
			Dictionary<string, string> parms = new Dictionary<string, string>();
			parms.Add("friends", string.Join(",", friendIds.ToArray()));
			// exp is sent as the int's decimal text, so 1500 goes as "1500".
			parms.Add("exp", exp.ToString());
			return parms;
		}
	}

	public class FacebookProgressRankRequestResult : IRequestResult
	{
		public int rank;

		public void ParseJSON(JSONWrapper json)
		{
			json.Get("rank", ref rank);
		}
	}
}
