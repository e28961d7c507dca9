// Stands in for the promo code web server (www.promo-server.example): it registers each email once and refuses a repeat or a malformed one.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.promo-server.example")]
	public static class PromoServer
	{
		static readonly HashSet<string> emails = new HashSet<string>();

		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath != "/promocodes/register.php")
				return new WebReply { error = "404 Not Found" };
			string email;
			request.fields.TryGetValue("email", out email);
			if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				return Reply("invalid", "Please enter a valid email address");
			if (!emails.Add(email.ToLowerInvariant()))
				return Reply("exists", "This email is already registered");
			return Reply("ok", "Thank you! Your code is on its way to " + email);
		}

		static WebReply Reply(string status, string message)
		{
			return new WebReply { text = MiniJSON.jsonEncode(new Dictionary<string, object> { { "status", status }, { "message", message } }) };
		}
	}
}
