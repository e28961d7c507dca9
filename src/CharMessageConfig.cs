/*
 * The text and colour a CharMessage pops up with.
 */
using UnityEngine;

public class CharMessageConfig
{
	public string message;
	public Color col1;
}
