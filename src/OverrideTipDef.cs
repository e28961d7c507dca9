using System;

/***
 * 
 * This class is the wrapper for an entry in the Data File
 * for a tip override.  It is populated from the JSON entry
 * of the data file.
 * 
 **/
[Serializable]
public partial class OverrideTipDef : IJSONEncodable, IJSONEntity 
{
	// Serialized Data
	public string content;
	/// <summary>
	/// The priority is kept as read, and no range is enforced when it is loaded.
	/// </summary>
	public int priority;

	/**
	 * Class Functions (public)
	 **/

	public void PopulateFromJSON(JSONWrapper json)
	{
		// Keys "c" and "p" are short names in the data file and must match it exactly.
		json.Get("c", ref content);
		json.Get("p", ref priority);
	}
}
