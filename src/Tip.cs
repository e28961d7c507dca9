using System;

/***
 * 
 * This class is used to organize a tip
 * 
 **/
[Serializable]
public class Tip
{
	public string content;
	public int priority;
	
	/**
	 * Class Functions (Public)  ----
	 **/
	
	// populate this tip from an override def
	public void Populate(OverrideTipDef tip)
	{
		// Both fields are overwritten, so a missing tip entry value shows up here as the def's
		// default.
		content = tip.content;
		priority = tip.priority;
	}
}
