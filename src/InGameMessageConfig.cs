using UnityEngine;

/// <summary>
/// A banner message for GameUI (OnShowMessage): text, the two gradient colours, and how long it
/// stays; 0.1 s or less means 1.8 s.
/// </summary>
public class InGameMessageConfig
{
	public string message;
	public Color col1;
	public Color col2;
	public float length;
}
