using UnityEngine;

/// <summary>
/// A banner message for GameUI (OnShowMessage): text, the two gradient colours, and how long it
/// stays.
/// </summary>
public class InGameMessageConfig
{
	public string message;
	public Color col1;
	public Color col2;
	public float length;
}
