using System.Collections.Generic;

namespace ZenroRa
{
	/// <summary>
	/// Where the session's user's best score ranks among all users.
	/// </summary>
	public sealed class LeaderboardRankRequest : RequestBase
	{
		public LeaderboardRankRequest() : base("rank.leaderboard")
		{
		}

		public override Dictionary<string, string> GetParams()
		{
			return new Dictionary<string, string>();
		}
	}

	public class LeaderboardRankRequestResult : IRequestResult
	{
		public int rank;

		public void ParseJSON(JSONWrapper json)
		{
			json.Get("rank", ref rank);
		}
	}
}
