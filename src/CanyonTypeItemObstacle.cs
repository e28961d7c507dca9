/*
 * Serializable obstacle entry made of a name and an integer weight.
 */
using System;
using UnityEngine;

[Serializable]
public class CanyonTypeItemObstacle
{
	public string name;

	public int weight;
}
