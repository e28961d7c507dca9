// Stands in for 2D Toolkit's text mesh (tk2dTextMesh, tk2dFontData): it holds its text and style and draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;
	public bool useGradient;
	public TextAnchor anchor = TextAnchor.LowerLeft;
	public tk2dFontData font;
	public bool kerning;
	public int maxChars = 16;
	public Vector3 scale = Vector3.one;

	public void Commit()
	{
	}
}

public class tk2dFontData
{
	public Material material;
}

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}
}
