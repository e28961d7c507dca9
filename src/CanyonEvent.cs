/*
 * Serializable record of a canyon event type at a distance mark.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CanyonEvent
{
	public CanyonEventType type;
	public int distanceMark;
}
