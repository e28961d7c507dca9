/*
 * Serializable enemy entry made of a name and an integer weight.
 */
using System;
using UnityEngine;

[Serializable]
public class CanyonTypeItemEnemy
{
	public string name;

	public int weight;
}
