/*
 * Serializable section entry made of a name and an integer weight.
 */
using System;
using UnityEngine;

[Serializable]
public class CanyonTypeItemSection
{
	public string name;

	public int weight;
}
