/*
 * Holds the tuning values for one canyon stage and the weighted list of sections it may use.
 * Populate fills every field from an OverrideCanyonStageDef, which is itself filled from JSON.
 * Scalar values are copied straight across, and the section list is rebuilt as new
 * CanyonSectionItem objects.
 */
using System;

/***
 * 
 * This class is used to organize a single canyon stage.
 * We will have one of these for each stage
 * 
 **/
[Serializable]
public class CanyonStageItem
{
	/// <summary>
	/// Replaced with a new array on every Populate call, so references to an older array stop
	/// reflecting this stage.
	/// </summary>
	public CanyonSectionItem[] possibleSections;
	public int numSections;

	// Enemies
	public float fNumEnemiesStart = 1.0f;
	public float fNumEnemiesEnd = 1.0f;
	public float fEnemyStrengthStart = 1.0f;
	public float fEnemyStrengthEnd = 1.0f;
	public float fEnemyFireRate = 1.0f;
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
	 * Class Functions (Public)  ----
	 **/
	
	// populate this stage from an override def
	public void Populate(OverrideCanyonStageDef overrideStage)
	{
		// Expects a non-null def whose possibleSections array is also non-null, since its Length
		// is read without a check.
		numSections = overrideStage.numSections;
		
		fNumEnemiesStart = overrideStage.fNumEnemiesStart;
		fNumEnemiesEnd = overrideStage.fNumEnemiesEnd;
		fEnemyStrengthStart = overrideStage.fEnemyStrengthStart;
		fEnemyStrengthEnd = overrideStage.fEnemyStrengthEnd;
		// The def holds this as an int, so after Populate the value is always a whole number, such
		// as 2 becoming 2.0f.
		fEnemyFireRate = overrideStage.fEnemyFireRate;
		fEnemyBurstChance = overrideStage.fEnemyBurstChance;
		fEnemyBurstSpeed = overrideStage.fEnemyBurstSpeed;
		fEnemyBurstAmount = overrideStage.fEnemyBurstAmount;
		fEnemyBurstType = overrideStage.fEnemyBurstType;
		fArtilleryStart = overrideStage.fArtilleryStart;
		fArtilleryEnd = overrideStage.fArtilleryEnd;
		fSwampyStart = overrideStage.fSwampyStart;
		fSwampyEnd = overrideStage.fSwampyEnd;
		fGruntStart = overrideStage.fGruntStart;
		fGruntEnd = overrideStage.fGruntEnd;
		fObstaclesStart = overrideStage.fObstaclesStart;
		fObstaclesEnd = overrideStage.fObstaclesEnd;
		fNumMinesStart = overrideStage.fNumMinesStart;
		fNumMinesEnd = overrideStage.fNumMinesEnd;
		fNumPoolsStart = overrideStage.fNumPoolsStart;
		fNumPoolsEnd = overrideStage.fNumPoolsEnd;

		// create the section array, and populate
		possibleSections = new CanyonSectionItem[overrideStage.possibleSections.Length];
		for ( int i = 0; i < possibleSections.Length; i++)
		{
			// Fresh items are created rather than reusing the def's objects, and only id and
			// weight are copied into each.
			possibleSections[i] = new CanyonSectionItem();
			possibleSections[i].id = overrideStage.possibleSections[i].id;
			possibleSections[i].weight = overrideStage.possibleSections[i].weight;
		}
	}
}
