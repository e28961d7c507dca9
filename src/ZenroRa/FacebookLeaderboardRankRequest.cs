/*
 * Builds the rank.facebookLeaderboard request, whose only param carries the friend ids, and reads
 * the rank field of the server's answer into an int.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	/// <summary>
	/// Where the session's user's best score ranks among the Facebook friends given.
	/// </summary>
	public sealed class FacebookLeaderboardRankRequest : RequestBase
	{
		private List<string> friendIds;

		public FacebookLeaderboardRankRequest(List<string> friendIds) : base("rank.facebookLeaderboard")
		{
			this.friendIds = friendIds;
		}

		public override Dictionary<string, string> GetParams()
		{
			Dictionary<string, string> parms = new Dictionary<string, string>();
			// Ids are joined with bare commas, so ["12", "34"] sends "12,34"; an empty list sends
			// an empty string, and a null list throws here.
			parms.Add("friends", string.Join(",", friendIds.ToArray()));
			return parms;
		}
	}

	public class FacebookLeaderboardRankRequestResult : IRequestResult
	{
		public int rank;

		public void ParseJSON(JSONWrapper json)
		{
			json.Get("rank", ref rank);
		}
	}
}
