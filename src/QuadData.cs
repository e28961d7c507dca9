using System;
using UnityEngine;

/// <summary>
/// A sprite's quad size, in local units.
/// </summary>
[Serializable]
public class QuadData
{
	public float width = 1f;
	public float height = 1f;

	/// <summary>
	/// The bounds of the GeekSprite quads under t, in t's local units, with padding added on each
	/// side. With no quads the size is infinite and the centre is zero.
	/// </summary>
	public static void Bounds(Transform t, out Vector3 size, out Vector3 center, float padding)
	{
		float xMin = float.PositiveInfinity, yMin = float.PositiveInfinity;
		float xMax = float.NegativeInfinity, yMax = float.NegativeInfinity;
		Vector3 scale = t.lossyScale;
		foreach (GeekSprite sprite in t.GetComponentsInChildren<GeekSprite>())
		{
			Vector3 offset = sprite.transform.position - t.position;
			Vector3 spriteScale = sprite.transform.lossyScale;
			float x = offset.x / scale.x, y = offset.y / scale.y;
			float halfWidth = sprite.size.x * spriteScale.x / scale.x * 0.5f;
			float halfHeight = sprite.size.y * spriteScale.y / scale.y * 0.5f;
			xMin = Math.Min(xMin, x - halfWidth);
			xMax = Math.Max(xMax, x + halfWidth);
			yMin = Math.Min(yMin, y - halfHeight);
			yMax = Math.Max(yMax, y + halfHeight);
		}
		size = new Vector3(xMax - xMin + padding * 2f, yMax - yMin + padding * 2f, 0f);
		center = float.IsInfinity(xMin) ? Vector3.zero : new Vector3((xMin + xMax) * 0.5f, (yMin + yMax) * 0.5f, 0f);
	}
}
