/*
 * Builds the "score.submit" request, sending the score as its one string parameter, and pairs it
 * with a result type whose ParseJSON reads nothing.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	public sealed class ScoreSubmitRequest : RequestBase
	{
		private float score;
		
		public ScoreSubmitRequest(float score) : base("score.submit") 
		{
			this.score = score;
		}
		
		public override Dictionary<string,string> GetParams ()
		{
			Dictionary<string, string> ret = new Dictionary<string, string>();
			
			// Invariant culture keeps '.' as the decimal point, so 2.5 is sent as "2.5" whatever
			// the device locale.
			ret.Add ("score", score.ToString (System.Globalization.CultureInfo.InvariantCulture));
			
			return ret;
		}
	}
	
	public class ScoreSubmitRequestResult : IRequestResult
	{
		public ScoreSubmitRequestResult() 
		{
		}
		
		public void ParseJSON (JSONWrapper json) 
		{
		}
	}
}
