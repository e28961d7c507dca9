// Stands in for the Tapjoy currency web server (www.currency-server.example): it answers a user's pending credits once, as "amount^currencyID|…", and "none" when there are none; only a test's own call adds a credit.
using System.Collections.Generic;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.currency-server.example")]
	public static class CurrencyServer
	{
		static readonly Dictionary<string, List<string>> pending = new Dictionary<string, List<string>>();

		/// <summary>
		/// For tests only: the user earned amount of currencyID, to be answered at the next request.
		/// </summary>
		public static void TestCredit(string userId, int amount, string currencyID)
		{
			if (!pending.ContainsKey(userId))
				pending[userId] = new List<string>();
			pending[userId].Add(amount + "^" + currencyID);
		}

		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath != "/mobile/currency/purchase_get2.php")
				return new WebReply { error = "404 Not Found" };
			string userId;
			List<string> credits;
			if (!request.fields.TryGetValue("user_id", out userId) || !pending.Remove(userId, out credits))
				return new WebReply { text = "none" };
			return new WebReply { text = string.Join("|", credits) };
		}
	}
}
