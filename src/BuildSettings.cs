/*
 * PopulateFromJSON reads the top-level keys and addresses. It then reads one nested object each
 * for flurry, vungle, tapjoy and adColony into the settings objects made with the instance. The
 * AdColony app id and zones are what AdColonyHandler hands to AdColony.Configure.
 */
using System.Collections.Generic;

/// <summary>
/// The keys and ids a build is made with, and the addresses of the settings and receipt
/// validation servers.
/// </summary>
public class BuildSettings : IJSONEntity
{
	public class FlurrySettings
	{
		public string appKey;
	}

	public class VungleSettings
	{
		public string appId;
	}

	public class TapjoySettings
	{
		/// <summary>
		/// Starts at -1 until the "tapjoy" object gives a "gameId".
		/// </summary>
		public int gameId = -1;
		public string applicationId;
		public string secretKey;
	}

	public class AdColonySettings
	{
		public string appId;
		public string[] zones;
	}

	public string projectKey;
	public string androidPublicKey;
	public string settingsUrl;
	public string receiptValidationUrl;
	public string dallenexServerUrl;
	public FlurrySettings flurry = new FlurrySettings();
	public VungleSettings vungle = new VungleSettings();
	public TapjoySettings tapjoy = new TapjoySettings();
	public AdColonySettings adColony = new AdColonySettings();

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("projectKey", ref projectKey);
		json.Get("androidPublicKey", ref androidPublicKey);
		json.Get("settingsUrl", ref settingsUrl);
		json.Get("receiptValidationUrl", ref receiptValidationUrl);
		json.Get("dallenexServerUrl", ref dallenexServerUrl);
		// The same part variable is reused for each nested object in turn.
		JSONWrapper part = json.Get<JSONWrapper>("flurry");
		part.Get("appKey", ref flurry.appKey);
		part = json.Get<JSONWrapper>("vungle");
		part.Get("appId", ref vungle.appId);
		part = json.Get<JSONWrapper>("tapjoy");
		part.Get("gameId", ref tapjoy.gameId);
		part.Get("applicationId", ref tapjoy.applicationId);
		part.Get("secretKey", ref tapjoy.secretKey);
		// Zones are read into a list first, then copied into the adColony.zones array.
		List<string> zones = null;
		part = json.Get<JSONWrapper>("adColony");
		part.Get("appId", ref adColony.appId);
		part.Get("zones", ref zones);
		adColony.zones = zones.ToArray();
	}
}
