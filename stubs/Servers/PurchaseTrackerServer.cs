// Stands in for the purchase tracking web server (www.purchases.example): it accepts every tracked purchase, and validates receipts.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Servers
{
	[WebServerStandIn("www.purchases.example")]
	public static class PurchaseTrackerServer
	{
		public static WebReply Answer(WebRequest request)
		{
			if (request.uri.AbsolutePath == "/validatereceipt/")
				return ValidateReceipt(request.fields);
			if (request.uri.AbsolutePath != "/trackpurchase/")
				return new WebReply { error = "404 Not Found" };
			return new WebReply { text = "{\"status\":\"ok\"}" };
		}

		/// <summary>
		/// StoreValidation's check of a signed receipt {"signedData","signature"}: valid when signed
		/// and its order is purchased; the answer is {"result":{"valid":…}}.
		/// </summary>
		static WebReply ValidateReceipt(Dictionary<string, string> fields)
		{
			string receipt;
			IDictionary json = fields.TryGetValue("receipt", out receipt) && CloudServer.IsSigned(fields) ? MiniJSON.jsonDecode(receipt) as IDictionary : null;
			IDictionary data = json != null && json["signedData"] is string ? MiniJSON.jsonDecode(((string)json["signedData"]).Replace("\\\"", "\"")) as IDictionary : null;
			bool valid = data != null && json["signature"] is string && ((string)json["signature"]).Length > 0 && data["orderId"] is string && System.Convert.ToInt32(data["purchaseState"]) == 0;
			return CloudServer.Reply(new Dictionary<string, object> { { "result", new Dictionary<string, object> { { "valid", valid } } } });
		}
	}
}
