// Stands in for the cloud server (www.cloud-server.example): the account API (users, logins, scores, ranks) and the GameClient commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.cloud-server.example")]
	public static class CloudServer
	{
		/// <summary>
		/// The project key the game signs its posts with (its build settings' projectKey).
		/// </summary>
		public const string ProjectKey = "YOUR_PROJECT_KEY";

		/// <summary>
		/// Host side: when not 0, every GameClient command is refused with this code (999 offline,
		/// 997 out of date).
		/// </summary>
		public static int gameClientError;

		class User
		{
			public int id;
			public string name, password, email, session, facebookID;
			public int exp;
			public float best;
		}

		static readonly List<User> users = new List<User>();
		static readonly Dictionary<string, string> gameUserKeys = new Dictionary<string, string>();

		public static WebReply Answer(WebRequest request)
		{
			Dictionary<string, string> f = request.fields;
			string cmd = request.uri.AbsolutePath.Trim('/');
			if (!IsSigned(f))
				return Error(5, "Bad signature");
			return cmd.StartsWith("common.") ? GameClient(cmd, f) : Api(cmd, f);
		}

		internal static string MD5(string text)
		{
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
		}

		/// <summary>
		/// AuthWWW's "sig": the MD5 of the other fields as "key=value&amp;" in ordinal key order, then
		/// the project key.
		/// </summary>
		internal static bool IsSigned(Dictionary<string, string> f)
		{
			StringBuilder text = new StringBuilder();
			foreach (string key in f.Keys.Where(k => k != "sig").OrderBy(k => k, StringComparer.Ordinal))
				text.Append(key).Append('=').Append(f[key]).Append('&');
			string sig;
			return f.TryGetValue("sig", out sig) && string.Equals(sig, MD5(text + ProjectKey), StringComparison.OrdinalIgnoreCase);
		}

		internal static WebReply Reply(Dictionary<string, object> json)
		{
			return new WebReply { text = MiniJSON.jsonEncode(json) };
		}

		static WebReply Error(int code, string desc)
		{
			return Reply(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "code", code }, { "desc", desc } } } });
		}

		static string Get(Dictionary<string, string> f, string key)
		{
			string value;
			return f.TryGetValue(key, out value) ? value : null;
		}

		static WebReply Api(string method, Dictionary<string, string> f)
		{
			string name = Get(f, "username");
			User self = users.Find(u => !string.IsNullOrEmpty(u.session) && u.session == Get(f, "session"));
			List<string> friends = (Get(f, "friends") ?? string.Empty).Split(',').ToList();
			List<User> among = method.StartsWith("rank.facebook") ? users.FindAll(u => u.facebookID != null && friends.Contains(u.facebookID)) : users;
			int exp;
			int.TryParse(Get(f, "exp"), out exp);
			switch (method)
			{
				case "user.register":
					if (name != null && users.Exists(u => u.name == name))
						return Error(1, "That username is taken");
					self = new User { id = users.Count + 1, name = name, password = Get(f, "password"), email = Get(f, "email") };
					users.Add(self);
					return LoggedIn(self);
				case "user.login":
					self = users.Find(u => u.name == name && name != null);
					string auth = Get(f, "auth");
					if (self == null || auth == null || (auth != self.password && auth != self.session))
						return Error(2, "Wrong username or password");
					return LoggedIn(self);
				case "score.submit":
					if (self == null)
						return Error(3, "Not logged in");
					float score;
					if (!float.TryParse(Get(f, "score"), NumberStyles.Float, CultureInfo.CurrentCulture, out score))
						float.TryParse(Get(f, "score"), NumberStyles.Float, CultureInfo.InvariantCulture, out score);
					self.best = Math.Max(self.best, score);
					self.exp += (int)score;
					return Reply(new Dictionary<string, object>());
				case "rank.progress":
				case "rank.facebookProgress":
					return Rank(1 + among.Count(u => u.exp > exp));
				case "rank.leaderboard":
				case "rank.facebookLeaderboard":
					if (self == null)
						return Error(3, "Not logged in");
					return Rank(1 + among.Count(u => u.best > self.best));
			}
			return Error(4, "Unknown method " + method);
		}

		static WebReply Rank(int rank)
		{
			return Reply(new Dictionary<string, object> { { "rank", rank } });
		}

		static WebReply LoggedIn(User user)
		{
			user.session = MD5(Guid.NewGuid().ToString());
			return Reply(new Dictionary<string, object> {
				{ "session", user.session },
				{ "user", new Dictionary<string, object> { { "id", user.id }, { "username", user.name }, { "email", user.email }, { "progress", new Dictionary<string, object> { { "exp", user.exp } } } } }
			});
		}

		/// <summary>
		/// A command with no userId makes a new user (except logout); a signed one must carry the MD5
		/// of the last key given, the user id and the command, and gets a new key.
		/// </summary>
		static WebReply GameClient(string cmd, Dictionary<string, string> f)
		{
			Dictionary<string, object> json = new Dictionary<string, object> {
				{ "cmdId", Get(f, "cmdId") },
				{ "serverTime", new Dictionary<string, object> { { "sec", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() }, { "usec", 0 } } }
			};
			string userId = Get(f, "userId");
			string key;
			if (gameClientError != 0)
			{
				json["error"] = new Dictionary<string, object> { { "code", gameClientError }, { "desc", gameClientError == 999 ? "The server is offline" : "Please update the game" } };
			}
			else if (cmd == "common.user.logout")
			{
				if (userId != null)
					gameUserKeys.Remove(userId);
			}
			else if (userId != null && (!gameUserKeys.TryGetValue(userId, out key) || !string.Equals(Get(f, "userKey"), MD5(key + userId + cmd), StringComparison.OrdinalIgnoreCase)))
			{
				json["error"] = new Dictionary<string, object> { { "code", 996 }, { "desc", "No such user" } };
			}
			else
			{
				userId = userId ?? MD5(Guid.NewGuid().ToString()).Substring(0, 24);
				gameUserKeys[userId] = key = MD5(Guid.NewGuid().ToString());
				json["userId"] = userId;
				json["userKey"] = key;
				json["user"] = new Dictionary<string, object> { { "_id", userId } };
			}
			return Reply(json);
		}
	}
}
