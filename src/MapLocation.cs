using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where the run is: canyon, level in it, stage in the level. The ids are indexes into
/// GameManager.canyonTypes and the canyon's levels.
/// </summary>
public class MapLocation
{
	public CanyonTypeItem currentCanyon;
	public int currentCanyonId;
	public CanyonLevelItem currentCanyonLevel;
	public int currentLevelId;
	public CanyonStageItem currentCanyonStage;

	/// <summary>
	/// Moves on to the next stage of the level, else to the first stage of the next level, which
	/// after a canyon's last level is the next canyon's first. Past the last level the map stays.
	/// </summary>
	public MapIncrementResult IncrementStage()
	{
		int stageId = Array.IndexOf(currentCanyonLevel.stages, currentCanyonStage) + 1;
		if (stageId < currentCanyonLevel.stages.Length)
		{
			currentCanyonStage = currentCanyonLevel.stages[stageId];
			return MapIncrementResult.NEXT_STAGE;
		}

		List<CanyonTypeItem> canyons = GameManager.GetInstance().canyonTypes;
		if (currentLevelId + 1 < currentCanyon.levels.Length)
		{
			currentLevelId++;
		}
		else if (currentCanyonId + 1 < canyons.Count)
		{
			currentCanyonId++;
			currentCanyon = canyons[currentCanyonId];
			currentLevelId = 0;
			// CanyonManager keeps it pending; the bonus chamber applies it (OnDoChangeTerrain).
			Messenger<CanyonTypeItem>.postMessage(GameMessageType.OnChangeTerrain, currentCanyon);
		}
		else
		{
			return MapIncrementResult.GAME_OVER;
		}

		currentCanyonLevel = currentCanyon.levels[currentLevelId];
		currentCanyonStage = currentCanyonLevel.stages[0];
		return MapIncrementResult.NEW_LEVEL;
	}

	public void PrintCurrent()
	{
		Debug.Log("MapLocation - canyon:" + currentCanyonId + ", level:" + currentLevelId + " (id " + currentCanyonLevel.id + "), stage:" + Array.IndexOf(currentCanyonLevel.stages, currentCanyonStage));
	}
}
