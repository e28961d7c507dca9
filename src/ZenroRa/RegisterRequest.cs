/*
 * Builds the "user.register" request from optional fields, parses the reply into a User and tracks
 * the registration.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	public sealed class RegisterRequest : RequestBase
	{
		private string username;
		private string password;
		private string email;
		private int age;
		private bool optIn;

		public RegisterRequest(string username, string password, string email, bool optIn, int age) : base("user.register")
		{
			this.username = username;
			this.password = password;
			this.email = email;
			this.age = age;
			this.optIn = optIn;
		}
		
		/// <summary>
		/// An age of -1 marks an unknown age, which GetParams then leaves out.
		/// </summary>
		public RegisterRequest(string username, string password, string email, bool optIn) : this(username, password, email, optIn, -1) {}
		
		public RegisterRequest() : this(null, null, null, false) {}
		
		public override Dictionary<string, string> GetParams()
		{
			Dictionary<string, string> parms = new Dictionary<string, string>();
			
			parms.Add("user", DallenexClientAPI.instance.userManager.localUser.ConvertToJSON());
			
			// Null fields are left out of the parameters, so the parameterless constructor sends
			// only the local user.
			if(username != null)
			{
				parms.Add("username", username);
			}

			if(password != null)
			{
				parms.Add("password", password);
			}
			
			if(email != null)
			{
				parms.Add("email", email);
			}

			// optIn is sent as "1" or "0", and only when an email is also given.
			if(email != null)
			{
				parms.Add("optIn", optIn ? "1" : "0");
			}

			if(age != -1)
			{
				parms.Add("age", age.ToString());
			}
			
			return parms;
		}
	}
	
	public class RegisterRequestResult : IRequestResult
	{
		public User user;

		public RegisterRequestResult()
		{
		}

		public void ParseJSON(JSONWrapper json)
		{
			this.user = new User();
			JSONWrapper localEcho = null;
			// Without a "user" key, the result holds a fresh User with default values.
			if(json.Get("user", ref localEcho)) this.user.PopulateFromJSON(localEcho);
			
			Rawplot.FindAndTrack("dallenex_register");
		}
	}
}
