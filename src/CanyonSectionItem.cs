/*
 * Serializable pairing of a canyon section id with an integer weight.
 */
using System;
using UnityEngine;

[Serializable]
public class CanyonSectionItem
{
	public int id;
	public int weight;
}
