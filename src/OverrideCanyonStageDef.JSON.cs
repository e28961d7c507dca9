/*
 * Builds the JSON text for a stage def: the section count and the possible sections, then the
 * start and end values or rates for enemies, bursts, artillery, swampy, grunts, obstacles, mines
 * and pools.
 */
using System.Collections.Generic;

// Writes a stage def back with the same short keys PopulateFromJSON reads.
public partial class OverrideCanyonStageDef
{
	public string ConvertToJSON()
	{
		JSONWrapper json = new JSONWrapper();
		json.Put("n", numSections);
		// The sections are written as a new List built from possibleSections.
		json.Put("s", new List<OverrideCanyonSectionDef>(possibleSections));
		json.Put("fNES", fNumEnemiesStart);
		json.Put("fNEE", fNumEnemiesEnd);
		json.Put("fESS", fEnemyStrengthStart);
		json.Put("fESE", fEnemyStrengthEnd);
		json.Put("fEFR", fEnemyFireRate);
		json.Put("fEBC", fEnemyBurstChance);
		json.Put("fEBS", fEnemyBurstSpeed);
		json.Put("fEBA", fEnemyBurstAmount);
		json.Put("fEBT", fEnemyBurstType);
		json.Put("fNAS", fArtilleryStart);
		json.Put("fNAE", fArtilleryEnd);
		json.Put("fNSS", fSwampyStart);
		json.Put("fNSE", fSwampyEnd);
		json.Put("fNGS", fGruntStart);
		json.Put("fNGE", fGruntEnd);
		json.Put("fNOS", fObstaclesStart);
		json.Put("fNOE", fObstaclesEnd);
		json.Put("fNMS", fNumMinesStart);
		json.Put("fNME", fNumMinesEnd);
		json.Put("fNPS", fNumPoolsStart);
		json.Put("fNPE", fNumPoolsEnd);
		return json.ToString();
	}
}
