/*
 * Marks a coin spot: allowed preset types, range limits and a spread.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinPresetLocation : MonoBehaviour
{
    public List<CoinPresetType> possibleTypes;
	
	public int rangeMax = 10;

	public int rangeMin = 6;

	public float spreadDist = 3f;

}
