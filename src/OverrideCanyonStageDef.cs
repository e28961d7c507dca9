using System;

/***
 * 
 * This class is the wrapper for an entry in the Data File
 * for a Canyon Stage override.  It is populated from the
 * JSON entry of the data file.
 * 
 **/
[Serializable]
public partial class OverrideCanyonStageDef : IJSONEncodable, IJSONEntity
{
	// Serialized Data
	public int numSections;

	// possible sections array, will be serialized in from the def array
	public OverrideCanyonSectionDef[] possibleSections;

	// Enemies
	public float fNumEnemiesStart = 1.0f;
	public float fNumEnemiesEnd = 1.0f;
	public float fEnemyStrengthStart = 1.0f;
	public float fEnemyStrengthEnd = 1.0f;
	public int fEnemyFireRate = 1;
	public float fEnemyBurstChance = 1.0f;
	public float fEnemyBurstSpeed = 0.4f;
	public int fEnemyBurstAmount = 1;
	public string fEnemyBurstType = "rnd";

	// Typical Enemy Mix
	public float fArtilleryStart = 1.0f;
	public float fArtilleryEnd = 1.0f;
	public float fSwampyStart = 1.0f;
	public float fSwampyEnd = 1.0f;
	public float fGruntStart = 1.0f;
	public float fGruntEnd = 1.0f;

	// environment hazards
	public float fObstaclesStart = 1.0f;
	public float fObstaclesEnd = 1.0f;
	public float fNumMinesStart = 1.0f;
	public float fNumMinesEnd = 1.0f;
	public float fNumPoolsStart = 1.0f;
	public float fNumPoolsEnd = 1.0f;

	/**
	 * Class Functions (public)
	 **/

	public void PopulateFromJSON(JSONWrapper json)
	{
		// Each key is read into a field that already holds a default, so a key left out of the
		// entry should keep the value set above it.
		json.Get("n", ref numSections);

		// get the section def array
		possibleSections = json.Get("s", typeof(OverrideCanyonSectionDef)) as OverrideCanyonSectionDef[];

		// populate the common stats
		json.Get("fNES", ref fNumEnemiesStart);
		json.Get("fNEE", ref fNumEnemiesEnd);
		json.Get("fESS", ref fEnemyStrengthStart);
		json.Get("fESE", ref fEnemyStrengthEnd);
		// The fire rate is an int here but a float on the runtime stage, so fractional rates
		// cannot come through this override.
		json.Get("fEFR", ref fEnemyFireRate);
		json.Get("fEBC", ref fEnemyBurstChance);
		json.Get("fEBS", ref fEnemyBurstSpeed);
		json.Get("fEBA", ref fEnemyBurstAmount);
		// The burst type is a string key that defaults to "rnd".
		json.Get("fEBT", ref fEnemyBurstType);
		json.Get("fNAS", ref fArtilleryStart);
		json.Get("fNAE", ref fArtilleryEnd);
		json.Get("fNSS", ref fSwampyStart);
		json.Get("fNSE", ref fSwampyEnd);
		json.Get("fNGS", ref fGruntStart);
		json.Get("fNGE", ref fGruntEnd);
		json.Get("fNOS", ref fObstaclesStart);
		json.Get("fNOE", ref fObstaclesEnd);
		json.Get("fNMS", ref fNumMinesStart);
		json.Get("fNME", ref fNumMinesEnd);
		json.Get("fNPS", ref fNumPoolsStart);
		json.Get("fNPE", ref fNumPoolsEnd);
	}
}
