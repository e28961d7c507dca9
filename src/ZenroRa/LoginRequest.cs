/*
 * Builds the "user.login" request and parses its reply into a User.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	public sealed class LoginRequest : RequestBase
	{
		private string username;
		private string auth;
		
		public LoginRequest(string username, string auth) : base ("user.login")
		{
			this.username = username;
			this.auth = auth;
		}
		
		public override Dictionary<string, string> GetParams()
		{
			Dictionary<string, string> parms = new Dictionary<string, string>();
			
			// The local user's JSON is sent along with the credentials; the base User encodes
			// itself as "{}".
			parms.Add("user", DallenexClientAPI.instance.userManager.localUser.ConvertToJSON());
			parms.Add("username", username);
			parms.Add("auth", auth);
			return parms;
		}
	}

	public class LoginRequestResult : IRequestResult
	{
		public User user;

		public LoginRequestResult()
		{
		}

		public void ParseJSON(JSONWrapper json)
		{
			this.user = new User();
			JSONWrapper localEcho = null;
			// A missing "user" key leaves an empty User. The login is tracked in either case.
			if(json.Get("user", ref localEcho)) this.user.PopulateFromJSON(localEcho);
			
			Rawplot.FindAndTrack("dallenex_login");
		}
	}
}
