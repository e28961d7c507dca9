/*
 * Data handed to the game-over window: outcome, progress, coins, stages and tip.
 */
using UnityEngine;

public class GameOverMenuParams : Window2Params
{
	public bool isWin;
	public float progress;
	public int earnedCoins;
	public int stage;
	public int totalStages;
	public int bestCoins;
	public string tip = string.Empty;
}
