/*
 * Replaces the label's text and commits it so the mesh is rebuilt.
 */
using UnityEngine;

public class UIGameText : MonoBehaviour
{
	public tk2dTextMesh mainLabel;

	public void UpdateText(string label)
	{
		mainLabel.text = label;
		mainLabel.Commit();
	}
}
