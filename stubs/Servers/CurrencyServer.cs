// Stands in for the Tapjoy currency web server (www.currency-server.example): no currency is ever pending.
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.currency-server.example")]
	public static class CurrencyServer
	{
		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath != "/mobile/currency/purchase_get2.php")
				return new WebReply { error = "404 Not Found" };
			return new WebReply { text = "none" };
		}
	}
}
