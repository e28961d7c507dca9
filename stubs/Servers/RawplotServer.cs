// Stands in for the analytics web server (www.rawplot.com): it accepts every tracked event.
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.rawplot.com")]
	public static class RawplotServer
	{
		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath != "/raw/plot.txt")
				return new WebReply { error = "404 Not Found" };
			return new WebReply { text = "OK" };
		}
	}
}
