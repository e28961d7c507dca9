// Stands in for the promo code web server (www.promo-server.example): it registers each email once and refuses a repeat or a malformed one, logs the mail with the code it makes for that email, and redeems each code it made once.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.promo-server.example")]
	public static class PromoServer
	{
		static readonly HashSet<string> emails = new HashSet<string>();

		// Each code made, with the answer its redeem gives; null once redeemed.
		static readonly Dictionary<string, Dictionary<string, object>> codes = new Dictionary<string, Dictionary<string, object>>();

		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath == "/promocodes/redeem.php")
				return Redeem(request.fields);
			if (request.uri.AbsolutePath != "/promocodes/register.php")
				return new WebReply { error = "404 Not Found" };
			string email;
			request.fields.TryGetValue("email", out email);
			if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				return Reply("invalid", "Please enter a valid email address");
			if (!emails.Add(email.ToLowerInvariant()))
				return Reply("exists", "This email is already registered");
			string code = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant()))).Substring(0, 8);
			codes[code] = new Dictionary<string, object> { { "status", "ok" }, { "message", "Code redeemed" }, { "codetype", request.fields["codetype"] }, { "codepayload", request.fields["codepayload"] } };
			Debug.Log("PromoServer mail to " + email + ": your code for " + request.fields["codepayload"] + " " + request.fields["codetype"] + " is " + code);
			return Reply("ok", "Thank you! Your code is on its way to " + email);
		}

		static WebReply Redeem(Dictionary<string, string> fields)
		{
			string code;
			Dictionary<string, object> answer;
			if (!fields.TryGetValue("code", out code) || !codes.TryGetValue(code, out answer))
				return Reply("invalid", "This code is not valid");
			if (answer == null)
				return Reply("used", "This code has already been used");
			codes[code] = null;
			return new WebReply { text = MiniJSON.jsonEncode(answer) };
		}

		static WebReply Reply(string status, string message)
		{
			return new WebReply { text = MiniJSON.jsonEncode(new Dictionary<string, object> { { "status", status }, { "message", message } }) };
		}
	}
}
