/// <summary>
/// Tracking hit loaded from JSON: campaign and interaction ids, nine query parameters, an optional
/// url and an enabled flag.
/// </summary>
[System.Serializable]
public class RawplotItem
	:
	IJSONEntity
{
	/// <summary>
	/// -1 marks an id that was never set, and IsValid rejects it.
	/// </summary>
	public int campaignID = -1;
	public int interactionID = -1;
	public string stringParamOne = string.Empty;
	public string stringParamTwo = string.Empty;
	public string stringParamThree = string.Empty;
	public string stringParamFour = string.Empty;
	public string stringParamFive = string.Empty;
	/// <summary>
	/// These are sent as strings like the other parameters, so they default to "0".
	/// </summary>
	public string intParamOne = "0";
	public string intParamTwo = "0";
	public string intParamThree = "0";
	public string intParamFour = "0";
	public string url = string.Empty;
	public bool enabled = true;

	public bool IsValid()
	{
		// Track skips any item that fails this check.
		return campaignID != -1 && interactionID != -1 && enabled;
	}
	public virtual void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("campaignID", ref this.campaignID);
		json.Get("interactionID", ref this.interactionID);
		// The JSON keys px1..px9 match the query parameter names that Rawplot.AsyncTrack sends.
		json.Get("px1", ref this.stringParamOne);
		json.Get("px2", ref this.stringParamTwo);
		json.Get("px3", ref this.stringParamThree);
		json.Get("px4", ref this.stringParamFour);
		json.Get("px5", ref this.stringParamFive);
		json.Get("px6", ref this.intParamOne);
		json.Get("px7", ref this.intParamTwo);
		json.Get("px8", ref this.intParamThree);
		json.Get("px9", ref this.intParamFour);
		json.Get("enabled", ref this.enabled);
		json.Get("url", ref this.url);
	}
}
